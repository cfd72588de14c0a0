using Zallevia.ElreVia.Contract.Command;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// This class represents a ElreVia command category, especially for the object commands menu.
    /// </summary>
    public class CommandCategory : ICdsCommandCategory
    {
        public CommandCategory(ICommandCategory commandCategory)
        {
            Description = commandCategory.Description;
            Text = commandCategory.Text;
        }

        /// <summary>
        /// The description for this <see cref="ICdsCommandCategory"/>
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// The text of this <see cref="ICdsCommandCategory"/>
        /// </summary>
        public string Text { get; }
    }
}
