using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract.Parameter;

namespace Zallevia.FunctionTool.ElreViaService.Parameter
{
    /// <summary>
    /// Gives the string table of an IDE parameter set to the contract.
    /// </summary>
    internal class StringTable : Wrapper<IStringTable>, ICdsStringTable
    {
        public StringTable(IStringTable stringTable)
            : base(stringTable)
        {
        }
    }
}
