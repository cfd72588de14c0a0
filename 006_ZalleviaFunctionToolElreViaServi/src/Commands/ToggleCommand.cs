/*
 * Wraps a core toggle command. RadioCheck is copied once when the wrapper is built, and Checked is
 * mirrored from the core command on each state update. Execute handles missing arguments the same
 * way the standard command does. Unlike the standard command, only argument creation goes through
 * ElreVia.Singleton.Invoke here, not the whole execution.
 */
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;
using System.Windows.Threading;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
	public class ToggleCommand : CdsCommandWrapper, ICdsToggleCommand
	{
		public ToggleCommand(_3S.ElreVia.Core.Commands.IToggleCommand elreviaCommand)
			: base(elreviaCommand)
		{
			// Read only here, so later changes on the core command are not reflected.
			this.RadioCheck = elreviaCommand.RadioCheck;
		}

		protected override ResultVoid Execute(string[] args, object parameter)
		{
			if (args == null)
			{
				args = this.CreateBatchArguments();
			}

			if (args == null)
			{
				return new ResultVoid("Args == null (operation cancelled)");
			}
			else
			{
				return base.Execute(args, parameter);
			}
		}

		public bool Checked { get; private set; }

		public bool RadioCheck { get; }

		protected override void OnUpdateState()
		{
			base.OnUpdateState();

			var toggleCommand = (_3S.ElreVia.Core.Commands.IToggleCommand)this.ElreViaCommand;
			bool isChecked = toggleCommand.Checked;
			// PropertyChanged is raised only when the core value differs, so unchanged updates
			// notify nothing.
			if (this.Checked != isChecked)
			{
				this.Checked = isChecked;
				RaisePropertyChanged(nameof(this.Checked));
			}
		}

		public string[] CreateBatchArguments()
		{
			return ElreVia.Singleton.Invoke(() => ((_3S.ElreVia.Core.Commands.IToggleCommand)ElreViaCommand).CreateBatchArguments());
		}

		/// <param name="invokedByContextMenu">Batch arguments created by context menu request 
		/// are not cached by ETA (= Excecute Tool Action)</param>
		public string[] CreateBatchArguments(bool invokedByContextMenu)
		{
			// Commands without IToggleCommand2 fall back to the parameterless overload, which
			// ignores invokedByContextMenu.
			return ElreVia.Singleton.Invoke(() => ElreViaCommand is _3S.ElreVia.Core.Commands.IToggleCommand2 toggleCommand2
				? toggleCommand2.CreateBatchArguments(invokedByContextMenu)
				: ((_3S.ElreVia.Core.Commands.IToggleCommand)ElreViaCommand).CreateBatchArguments());
		}
	}
}
