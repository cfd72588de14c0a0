using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Kind of request when retrieving variables
    /// </summary>
    public enum GetVariablesRequest
    {
        /// <summary>Variables as declared in the visualization function block
        /// </summary>
        [ReleasedEnumMember]
        AsDeclaredInVisuFb = 0,

        /// <summary>Variables as declared in the input function block
        /// </summary>
        [ReleasedEnumMember]
        AsDeclaredInInputFb = 1,

        /// <summary>Only input variables
        /// </summary>
        [ReleasedEnumMember]
        OnlyVarInputs = 2,

        /// <summary>Variables for a dialog
        /// </summary>
        [ReleasedEnumMember]
        ForDialog = 3,

        /// <summary>No variables available
        /// </summary>
        [ReleasedEnumMember]
        NotAvailable = 4,

        /// <summary>Variables for a dialog without in-out variables
        /// </summary>
        [ReleasedEnumMember]
        ForDialogWithoutInOut = 5
    }
}
