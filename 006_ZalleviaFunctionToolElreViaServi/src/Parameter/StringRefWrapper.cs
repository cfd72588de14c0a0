using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract.Parameter;

namespace Zallevia.FunctionTool.ElreViaService.Parameter
{
    /// <summary>
    /// Gives a contract string reference to the IDE.
    /// </summary>
    internal class StringRefWrapper : IStringRef
    {
        public StringRefWrapper(StringRef stringRef)
        {
            Namespace = stringRef.Namespace;
            Identifier = stringRef.Identifier;
            Default = stringRef.Default;
        }

        public string Namespace { get; }

        public string Identifier { get; }

        public string Default { get; }
    }
}
