/*
 * Converts device-object interfaces into this layer's contract wrappers, and converts StringRef
 * values in both directions. Each Wrap tests the newer interface first and falls back to the basic
 * wrapper, so a richer inner object gets the richer wrapper.
 */
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Parameter;

namespace Zallevia.FunctionTool.ElreViaService.Parameter
{
    internal static class ExtensionMethods
    {
        public static ICdsParameter Wrap(this IParameter parameter)
        {
            switch (parameter)
            {
                case IParameter16 p16:
                    return new Parameter2(p16);
                default:
                    return new Parameter(parameter);
            }
        }

        public static ICdsDataElement Wrap(this IDataElement dataElement)
        {
            switch (dataElement)
            {
                // A data element that is also a parameter is routed to the parameter Wrap, so
                // child lists can contain Parameter or Parameter2 objects.
                case IParameter parameter:
                    return parameter.Wrap();
                default:
                    return new DataElement(dataElement);
            }
        }

        public static EnumerationValue Wrap(this IEnumerationValue enumerationValue)
        {
            // Copies the identifier, visible name and description into a new value that keeps no
            // reference to the source.
            return new EnumerationValue(enumerationValue.Identifier, enumerationValue.VisibleName,
                enumerationValue.Description);
        }

        public static ICdsParameterSet Wrap(this IParameterSet parameterSet)
        {
            switch (parameterSet)
            {
                case IParameterSet5 p5:
                    return new ParameterSet2(p5);
                default:
                    return new ParameterSet(parameterSet);
            }
        }

        public static IStringRef Wrap(this StringRef source)
        {
            return new StringRefWrapper(source);
        }

        public static StringRef Wrap(this IStringRef source)
        {
            return new StringRef(source.Namespace, source.Identifier, source.Default);
        }
    }
}
