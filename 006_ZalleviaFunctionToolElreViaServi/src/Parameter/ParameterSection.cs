/*
 * Adapts an IParameterSection to the ICdsParameterSection contract, sending its reads and writes
 * through ElreVia.Singleton.Invoke. Renaming, describing, adding or removing sub-sections, and
 * reading Id, SubSections or Section need the inner object to also be IParameterSection3; this is
 * checked on every call, and if it fails the exception built by OperationNotSupported is thrown.
 * Sub-sections are added and removed by integer Id rather than by object, and each related section
 * is returned as a new ParameterSection wrapper.
 */
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Common;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Parameter;

namespace Zallevia.FunctionTool.ElreViaService.Parameter;

public class ParameterSection(IParameterSection parameterSection)
    : Wrapper<IParameterSection>(parameterSection), ICdsParameterSection
{
    public void SetName(StringRef name)
    {
        var innerObjekt = InnerObject;
        if (innerObjekt is IParameterSection3 parameterSection3)
        {
            ElreVia.Singleton.Invoke(() => { parameterSection3.SetName(name.Wrap()); });
        }
        else
        {
            throw OperationNotSupported(nameof(SetName));
        }
    }

    public void SetDescription(StringRef description)
    {
        var innerObjekt = InnerObject;
        if (innerObjekt is IParameterSection3 parameterSection3)
        {
            ElreVia.Singleton.Invoke(() => { parameterSection3.SetDescription(description.Wrap()); });
        }
        else
        {
            throw OperationNotSupported(nameof(SetDescription));
        }
    }

    public int AddSubSection(StringRef name, StringRef description, int index)
    {
        if (InnerObject is IParameterSection3 innerObject)
        {
            var parameterSection = innerObject.AddSubSection(name.Wrap(), description.Wrap(), index);
            // Without IParameterSection3 the added section has no Id to report, so -1 is returned;
            // callers must treat -1 as "no usable Id", not as an error.
            if (parameterSection is not IParameterSection3 parameterSection3)
            {
                return -1;
            }

            return parameterSection3.Id;
        }

        throw OperationNotSupported(nameof(SetDescription));
    }

    public void RemoveSubSection(int id)
    {
        if (InnerObject is IParameterSection3 innerObject)
        {
            // Only direct sub-sections are searched, and the first one whose Id matches is taken;
            // an unknown Id is ignored without an error.
            var parameterSection3 = innerObject.SubSections.OfType<IParameterSection3>().FirstOrDefault(s => s.Id == id);
            if (parameterSection3 is not null) innerObject.RemoveSubSection(parameterSection3);
            return;
        }

        throw OperationNotSupported("SubSections");
    }

    public string Description => ElreVia.Singleton.Invoke(() => InnerObject.Description);

    public int Id
    {
        get
        {
            var innerObjekt = InnerObject;
            if (innerObjekt is IParameterSection3 parameterSection3)
            {
                return ElreVia.Singleton.Invoke(() => parameterSection3.Id);
            }

            throw OperationNotSupported(nameof(Id));
        }
    }

    public string Name => ElreVia.Singleton.Invoke(() => InnerObject.Name);

    public IEnumerable<ICdsParameterSection> SubSections
    {
        get
        {
            var innerObjekt = InnerObject;
            if (innerObjekt is IParameterSection3 parameterSection3)
            {
                // ToList runs the projection inside Invoke, so the inner SubSections are
                // enumerated here and not later, when the caller iterates.
                return ElreVia.Singleton.Invoke(() =>
                    parameterSection3.SubSections.Select(s => new ParameterSection(s)).ToList());
            }

            throw OperationNotSupported(nameof(Id));
        }
    }

    public ICdsParameterSection Section
    {
        get
        {
            var innerObjekt = InnerObject;
            if (innerObjekt is IParameterSection3 parameterSection3)
            {
                // Each read builds a new wrapper, so two reads of Section are not the same
                // reference even when they wrap the same inner section.
                return ElreVia.Singleton.Invoke(() => new ParameterSection(parameterSection3.Section));
            }

            throw OperationNotSupported(nameof(Section));
        }
    }
}
