namespace Zallevia.FunctionTool.ElreViaService.LanguageModel
{
    /// <summary>
    /// Registered with the service's instances; no caller in this repository asks for it.
    /// </summary>
    public class LanguageModelManager
    {
    }
}
