/*
 * Pairs an image with an automation id; both are fixed at construction and exposed read-only, so
 * an instance always reports the same pair.
 */
using System.Windows.Media;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Provides an image source together with an automation id.
    /// </summary>
    public class AutomatedTestReadyImageSource
    {
        public AutomatedTestReadyImageSource(ImageSource source, string automationId)
        {
            ImageSource = source;
            AutomationId = automationId;
        }

        public ImageSource ImageSource { get; }

        public string AutomationId { get; }
    }
}
