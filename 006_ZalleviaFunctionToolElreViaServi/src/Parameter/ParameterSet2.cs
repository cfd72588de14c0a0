/*
 * Extends ParameterSet for IParameterSet5 inner objects, adding sections, XML-based creation, bulk
 * value transfer, update bracketing and mapping settings. GetSection turns a nullable section Id
 * into an inner section object; a null or unknown Id yields null, and that null is passed on to
 * the inner calls. Adding parameters or sections from XML needs IParameterSet6, which is checked
 * on each call and reported by SupportsAddXml. The bulk methods call their single-item overloads
 * inside one Invoke.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Common;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Parameter;

namespace Zallevia.FunctionTool.ElreViaService.Parameter;

internal class ParameterSet2(IParameterSet5 parameterSet) : ParameterSet(parameterSet), ICdsParameterSet2
{
    /// <summary>
    /// Hides the base InnerObject with a cast to IParameterSet5; the cast holds because the
    /// constructor only accepts IParameterSet5, while code in ParameterSet still sees the base
    /// type.
    /// </summary>
    protected new IParameterSet5 InnerObject => (IParameterSet5)base.InnerObject;

    public void MoveToSection(long parameterId, int sectionId)
    {
        // A missing parameter raises InvalidOperationException, and a parameter that is not
        // IParameter3 gets the unsupported-operation exception.
        var parameter = InnerObject.GetParameter(parameterId) ??
                        throw new InvalidOperationException($"Parameter with id '{parameterId}' not found!");
        if (parameter is not IParameter3 parameter3) throw OperationNotSupported(nameof(MoveToSection));
        // An unknown sectionId is not an error here: it reaches MoveToSection as null.
        var section = GetSection(sectionId);
        parameter3.MoveToSection(section);
    }

    public long AddParameter(string xmlElement, int? sectionId)
    {
        var innerObjekt = InnerObject;
        if (innerObjekt is IParameterSet6 parameterSet6)
        {
            return ElreVia.Singleton.Invoke(() =>
            {
                var section = GetSection(sectionId);

                // XmlSerializer typed to XmlElement reads the string as one element; malformed XML
                // makes Deserialize throw InvalidOperationException before anything is added.
                var xmlSerializer = new XmlSerializer(typeof(XmlElement));
                XmlElement xmlElement2;
                using (var input = new StringReader(xmlElement))
                {
                    xmlElement2 = (XmlElement)xmlSerializer.Deserialize(input);
                }

                var parameter = parameterSet6.AddParameter(xmlElement2, section);
                return parameter.Id;
            });
        }

        throw OperationNotSupported($"{nameof(AddParameter)}(XmlElement,\tIParameterSection)");
    }

    public IParameterSection GetSection(int? sectionId)
    {
        if (!sectionId.HasValue) return null;

        var id = sectionId.Value;
        // Prepend puts each top-level section before its own sub-sections, so only two levels are
        // searched. With top-level A (Id 1) holding B (2) and C (3), looking up 3 visits A, then
        // B, then C; a section nested deeper than that is not found.
        return InnerObject.GetTopLevelSections().SelectMany(s => s.SubSections.Prepend(s)).OfType<IParameterSection3>()
            .FirstOrDefault(s => s.Id == id);
    }

    /// <summary>
    /// Each string is added separately; if one throws, the parameters added before it stay in the
    /// set.
    /// </summary>
    public long[] AddManyParameters(string[] xmlElements, int? sectionId) => ElreVia.Singleton.Invoke(() =>
        xmlElements.Select(e => AddParameter(e, sectionId)).ToArray());

    public int AddParameterSection(string xmlElement)
    {
        var innerObjekt = InnerObject;
        return innerObjekt is IParameterSet6 parameterSet6
            ? ElreVia.Singleton.Invoke(() =>
            {
                var xmlSerializer = new XmlSerializer(typeof(XmlElement));
                XmlElement xmlElement2;
                using (var input = new StringReader(xmlElement))
                {
                    xmlElement2 = (XmlElement)xmlSerializer.Deserialize(input);
                }

                var parameterSection = parameterSet6.AddParameterSection(xmlElement2);


                // As in AddSubSection, -1 means the new section has no IParameterSection3 Id.
                return parameterSection is not IParameterSection3 parameterSection3 ? -1 : parameterSection3.Id;
            })
            : throw OperationNotSupported($"{nameof(AddParameterSection)}(XmlElement)");
    }

    public long AddParameter(long id, StringRef name, StringRef description, CdsAccessRight onlineaccess,
        CdsAccessRight offlineaccess, CdsChannelType channeltype, string type, int? sectionId)
    {
        return ElreVia.Singleton.Invoke(() =>
        {
            var section = GetSection(sectionId);
            // When sectionId is null or not found, section is null and the parameter is added with
            // no section.
            return InnerObject.AddParameter(id, name.Wrap(), description.Wrap(), (AccessRight)onlineaccess, (AccessRight)offlineaccess,
                (ChannelType)channeltype, type, section).Id;
        });
    }

    public long AddParameter(ParameterData data)
    {
        return ElreVia.Singleton.Invoke(() =>
        {
            var parameterSection = GetSection(data.Section);
            var parameter =
                InnerObject.AddParameter(data.Id, data.Name.Wrap(), data.Description.Wrap(), (AccessRight)data.OnlineAccess,
                    (AccessRight)data.OfflineAccess,
                    (ChannelType)data.ChannelType, data.Type, parameterSection);
            // Default, min and max are set only when given and only if the parameter is
            // IDataElement7; otherwise they are skipped without an error.
            if (parameter is IDataElement7 dataElement7)
            {
                if (data.DefaultValue is not null)
                {
                    dataElement7.SetDefaultValue(data.DefaultValue);
                }

                if (data.MinValue is not null)
                {
                    dataElement7.SetMinValue(data.MinValue);
                }

                if (data.MaxValue is not null)
                {
                    dataElement7.SetMaxValue(data.MaxValue);
                }
            }

            // Each optional setting is applied only if it is present and the parameter implements
            // the matching interface; unsupported settings are dropped.
            if (data.AlwaysMapping.HasValue && parameter is IParameter5 parameter5)
            {
                parameter5.AlwaysMapping = data.AlwaysMapping.Value;
            }

            if (data.IecType is not null && parameter is IParameter6 parameter6)
            {
                parameter6.IecType = data.IecType;
            }

            if (data.AlwaysMappingMode.HasValue && parameter is IParameter16 parameter16)
            {
                parameter16.AlwaysMappingMode = (AlwaysMappingMode)data.AlwaysMappingMode.Value;
            }

            // The current value is assigned after the default and the limits have been set.
            if (data.Value is not null)
            {
                parameter.Value = data.Value;
            }

            // A null or empty SubElementValues list leaves the sub-elements untouched.
            if (data.SubElementValues is not null && data.SubElementValues.Count > 0)
            {
                parameter.SubElements.SetDataElementValues(data.SubElementValues.ToArray());
            }

            return parameter.Id;
        });
    }

    /// <summary>
    /// The method group binds to AddParameter(ParameterData), so each item goes through the full
    /// setup above.
    /// </summary>
    public long[] AddManyParameters(params ParameterData[] data) =>
        ElreVia.Singleton.Invoke(() => data.Select(AddParameter).ToArray());

    public void SetParameterValues(ValueRef[] values) => ElreVia.Singleton.Invoke(() =>
        InnerObject.SetDataElementValues(values));

    public ValueRef[] GetParameterValues() =>
        ElreVia.Singleton.Invoke(() => InnerObject.GetDataElementValues());

    public int AddParameterSection(StringRef name, StringRef description, int index)
    {
        return ElreVia.Singleton.Invoke(() =>
        {
            var parameterSection = InnerObject.AddParameterSection(name.Wrap(), description.Wrap(), index);
            if (parameterSection is not IParameterSection3 parameterSection3)
            {
                return -1;
            }

            return parameterSection3.Id;
        });
    }

    public void RemoveParameterSection(int id)
    {
        ElreVia.Singleton.Invoke(() =>
        {
            // Only top-level sections are searched, and an unknown Id is ignored; nested sections
            // are removed through ParameterSection.RemoveSubSection.
            var item = InnerObject.GetTopLevelSections().OfType<IParameterSection3>().FirstOrDefault(s => s.Id == id);
            if (item is null) return;

            InnerObject.RemoveParameterSection(item);
        });
    }

    /// <summary>
    /// Returns new wrappers, materialized inside Invoke.
    /// </summary>
    public IEnumerable<ICdsParameterSection> GetTopLevelSections() => ElreVia.Singleton.Invoke(() =>
        InnerObject.GetTopLevelSections().Select(s => new ParameterSection(s)).ToList());

    public void BeginUpdate()
    {
        ElreVia.Singleton.Invoke(() => InnerObject.BeginUpdate());
    }

    public void EndUpdate()
    {
        ElreVia.Singleton.Invoke(() => InnerObject.EndUpdate());
    }

    public ICdsStringTable StringTable => new StringTable(InnerObject.StringTable);

    public bool AlwaysMapping
    {
        get => ElreVia.Singleton.Invoke(() => InnerObject.AlwaysMapping);
        set => ElreVia.Singleton.Invoke(() => InnerObject.AlwaysMapping = value);
    }

    public string EditorName => InnerObject.EditorName;

    public CdsAlwaysMappingMode AlwaysMappingMode
    {
        get => ElreVia.Singleton.Invoke(() => (CdsAlwaysMappingMode)InnerObject.AlwaysMappingMode);
        // The assignment expression returns the value, so this setter goes through the Invoke
        // overload that returns a result.
        set => ElreVia.Singleton.Invoke(() =>
        {
            var innerObject = InnerObject;
            var value2 = value;
            return innerObject.AlwaysMappingMode = (AlwaysMappingMode)value2;
        });
    }

    /// <summary>
    /// Callers can check this before using the XML-based AddParameter or AddParameterSection, which
    /// throw when the inner set is not IParameterSet6.
    /// </summary>
    public bool SupportsAddXml => InnerObject is IParameterSet6;
}
