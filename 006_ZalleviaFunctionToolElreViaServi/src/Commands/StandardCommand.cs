/*
 * Wraps a core standard command so that running it and creating its batch arguments both go
 * through ElreVia.Singleton.Invoke. When Execute gets no arguments, it asks the wrapped command
 * for batch arguments. If there are still none, it returns a failed ResultVoid that reports
 * cancellation; otherwise the base wrapper executes.
 */
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;
using System;
using System.Windows.Threading;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
	public class StandardCommand : CdsCommandWrapper, ICdsStandardCommand
	{
		public StandardCommand(_3S.ElreVia.Core.Commands.IStandardCommand elreviaCommand)
			: base(elreviaCommand)
		{
		}

		protected override ResultVoid Execute(string[] args, object parameter)
		{
			return ElreVia.Singleton.Invoke<ResultVoid>(() =>
			{
				if (args == null)
				{
					args = this.CreateBatchArguments();
				}

				// A null result from CreateBatchArguments counts as cancellation, so base.Execute
				// is never called with null args.
				if (args == null)
				{
					return new ResultVoid("Args == null (operation cancelled)");
				}
				else
				{
					return base.Execute(args, parameter);
				}
			});
		}

		public string[] CreateBatchArguments()
		{
			return ElreVia.Singleton.Invoke(() => ((_3S.ElreVia.Core.Commands.IStandardCommand)ElreViaCommand).CreateBatchArguments());
		}

		/// <param name="invokedByContextMenu">Batch arguments created by context menu request 
		/// are not cached by ETA (= Excecute Tool Action)</param>
		public string[] CreateBatchArguments(bool invokedByContextMenu)
		{
			return ElreVia.Singleton.Invoke(() =>
			{
				// Commands without IStandardCommand2 fall back to the parameterless overload,
				// which ignores invokedByContextMenu.
				var command2 = ElreViaCommand as _3S.ElreVia.Core.Commands.IStandardCommand2;
				if (command2 == null)
				{
					return ((_3S.ElreVia.Core.Commands.IStandardCommand)ElreViaCommand).CreateBatchArguments();
				}
				else
				{
					return command2.CreateBatchArguments(invokedByContextMenu);
				}
			});
		}
	}
}
