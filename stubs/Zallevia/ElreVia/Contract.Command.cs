// Stands in for the Zallevia suite's contracts and SDK (Zallevia.ElreVia.Contract.Command): the ElreVia commands.
using System;
using System.Collections.Generic;
using Zallevia.Common.Contract;

namespace Zallevia.ElreVia.Contract.Command
{
	public interface ICdsCommand
	{
		string Name { get; }

		string ToolTipText { get; }

		string Description { get; }

		string[] BatchCommands { get; }

		bool Enabled { get; }

		bool Visible { get; }

		Guid Category { get; }

		ResultVoid Execute(string[] args);

		bool IsVisible(bool contextMenu);

		T GetLargeIcon<T>();

		T GetSmallIcon<T>();
	}

	public interface ICdsStandardCommand : ICdsCommand
	{
	}

	public interface ICdsToggleCommand : ICdsCommand
	{
	}

	public interface ICdsListCommand : ICdsCommand
	{
		string[] SubCommands { get; }

		int DefaultIndex { get; }
	}

	public interface ICdsCommandCategory
	{
	}

	public interface ICdsCommandExecutingEventArgs : ICancelDataEventArgs
	{
	}

	public interface ICdsCommandExecutedEventArgs
	{
	}

	public interface ICdsCommandManager
	{
		ICdsCommand GetCommand(Guid commandGuid);

		ICdsCommand GetBatchCommand(string[] tokens);

		IEnumerable<ICdsCommand> GetCommands(Guid categoryGuid);

		void DisableObjectCommands(Guid objectGuid, params Guid[] commandGuids);

		void EnableObjectCommands(Guid objectGuid, params Guid[] commandGuids);

		ResultVoid ExecuteStandardCommand(Guid commandGuid, bool invokedByContextMenu);
	}

	public interface ICdsCommandManagerEvents
	{
	}
}
