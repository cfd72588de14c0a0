using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;
using Zallevia.Robotics.Helper;

namespace Zallevia.Robotics.Robot.CustomizedCommands
{
    /// <summary>
    /// Customized robot command base.
    /// </summary>
    public class CustomizedRobotCommandBase : ICustomizedStandardCommand
    {
        #region ICustomizedStandardCommand implemented

        /// <summary>
        /// The original command Guid.
        /// </summary>
        public virtual Guid OriginalCommandGuid { get; }

        /// <summary>
        /// Added to UI.
        /// </summary>
        public void AddedToUI(ICommand originalCommand)
        {
            originalCommand.AddedToUI();
        }

        /// <summary>
        /// Removed from UI.
        /// </summary>
        public void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }

        /// <summary>
        /// Get Category.
        /// </summary>
        public Guid GetCategory(ICommand originalCommand)
        {
            return originalCommand.Category;
        }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public string GetName(ICommand originalCommand)
        {
            return originalCommand.Name;
        }

        /// <summary>
        /// Gets the Description.
        /// </summary>
        public string GetDescription(ICommand originalCommand)
        {
            return originalCommand.Description;
        }

        /// <summary>
        /// Gets the ToolTip.
        /// </summary>
        public string GetToolTipText(ICommand originalCommand)
        {
            return originalCommand.ToolTipText;
        }

        /// <summary>
        /// Get SmallIcon.
        /// </summary>
        public Icon GetSmallIcon(ICommand originalCommand)
        {
            return originalCommand.SmallIcon;
        }

        /// <summary>
        /// Get LargeIcon.
        /// </summary>
        public Icon GetLargeIcon(ICommand originalCommand)
        {
            return originalCommand.LargeIcon;
        }

        /// <summary>
        /// Whether this command is enable or not?
        /// Note: The command is disabled while a robot object is selected.
        /// </summary>
        public bool GetEnabled(ICommand originalCommand)
        {
            if (ElreViaHelper.IsRobotObjectSelected())
                return false;
            return originalCommand.Enabled;
        }

        /// <summary>
        /// Whether this command is visible.
        /// </summary>
        public bool IsVisible(bool bContextMenu, ICommand originalCommand)
        {
            return originalCommand.IsVisible(bContextMenu);
        }

        /// <summary>
        /// Gets the batch command string.
        /// </summary>
        public string[] GetBatchCommand(ICommand originalCommand)
        {
            return originalCommand.BatchCommand;
        }

        /// <summary>
        /// Executes the batch.
        /// </summary>
        public void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            originalCommand.ExecuteBatch(arguments);
        }

        /// <summary>
        /// Creates the batch arguments.
        /// </summary>
        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            // 舊版：沒有 bInvokedByContextMenu
            if (originalCommand is IStandardCommand2 com)
                return com.CreateBatchArguments(bInvokedByContextMenu);

            return originalCommand.CreateBatchArguments();
        }

        #endregion
    }
}
