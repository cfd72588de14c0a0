namespace Zallevia.FunctionTool.ElreViaService.Ethercat
{
    /// <summary>
    /// Registered with the service's instances; no caller in this repository asks for it.
    /// </summary>
    public class XmlFileHelper
    {
    }
}
