namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu
{
    /// <summary> Interface for deactivable. </summary>
    public interface IDeactivable
    {
        /// <summary> Gets a value indicating whether this object is enabled. </summary>
        /// <value> True if this object is enabled, false if not. </value>
        bool IsEnabled { get; }
    }
}
