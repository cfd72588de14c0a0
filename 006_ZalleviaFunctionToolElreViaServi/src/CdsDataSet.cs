/*
 * Marks a copy buffer as ELREVIA copy/paste data for one target object, with local scope and a
 * fixed identifier and data type, and recognises such sets by their identifier.
 */
using System;
using Zallevia.ToolData.Contract;
using Zallevia.ToolSuite.SDK.Data;

namespace Zallevia.FunctionTool.ElreViaService
{
    public sealed class CdsDataSet : BufferDataSet
    {
        private const string CdsIdentifier = "ElreviaCopyPasteData";
        private const string CdsDataType = "ELREVIA_COPY_PASTE";

        public CdsDataSet(Guid targetGuid, IBuffer copyBuffer, bool disposeBuffer = true)
            : base(copyBuffer, disposeBuffer)
        {
            this.Identifier = CdsIdentifier;
            this.DataType = CdsDataType;
            this.DataScope = DataScope.Local;
            this.TargetGuid = targetGuid;
        }

        /// <summary>
        /// Checks whether <paramref name="dataSet"/> can be handled as CDS data set.
        /// </summary>
        /// <param name="dataSet">Incoming data set to check.</param>
        /// <returns>True is it's CDS data set.</returns>
        public static bool IsCdsDataSet(IDataSet dataSet)
        {
            // Only Identifier is compared, ordinally and case-sensitively; DataType is not
            // checked, a null Identifier gives false, and a null dataSet throws.
            return CdsIdentifier.Equals(dataSet.Identifier);
        }
    }
}
