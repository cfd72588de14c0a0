using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;
using _3S.ElreVia.VisualElem;
namespace _3S.ElreVia.VisualObject
{
    [ReleasedInterface]
	public interface IVisualManagerEditorPage
	{
		string PageName{ get; }
	
	
		System.Drawing.Icon Icon { get; }
	
	
		/// <summary>
		/// Inside this control, which will be visible during the active state of the page
		/// the editor should be located so that it is under the toolbar
		/// After dispose of this control, the editor control is also disposed.
		/// </summary>
		Control Control { get; }
	
	
		void Reload();            
	}
	
	
    [ReleasedInterface]
	public interface IVisualManagerEditorPageNotifySaving
	{
		void Saving(bool bCommit);
	}

    [ReleasedInterface]
	public interface IVisualManagerEditorPage2 : IVisualManagerEditorPage
	{
		/// <summary>
		/// In this method the editor can decide, if the standard command or the own
		/// depending command should be command 
		/// </summary>
		bool CanExecuteStandardCommand(Guid commandGuid);

		/// <summary>
		/// In this method the active editor can be forced to execute the standard command
		/// of the visual manager instead of his own command
		/// The following commands should be allowed:
		/// CutToClipboardCommand, CopyToClipboardCommand, PasteFromClipboardCommand,
		/// SelectAllCommand, UndoCommand, RedoCommand
		/// This method should only be called, after calling CanExecuteStandardCommand
		/// and verifying, that the command should be executed as standard command
		/// </summary>
		void ExecuteStandardCommand(Guid commandGuid);
				
		/// <summary>
		/// In this method the parts of the interface can be selected, according to
		/// the declaration or textual input, e.g. if the user searches for a certaion
		/// position in that part of the project.
		/// The value -1 for nLength means, that there isn't a length always, e.g.
		/// if the position lies inside a line and the current text selection of the editor
		/// doesn't contain any text.
		/// </summary>
		void Select(long nPosition, int nLength);
		
		/// <summary>
		/// Gets the selection of the current cursor position and length of the selected text.
		/// nLength can be -1, if there isn't a text selected
		/// </summary>
		void GetSelection(out long nPosition, out int nLength);
	}
	
    [ReleasedInterface]
	public interface IVisualManagerEditorPageTriggeringSave
	{
		/// <summary>
		/// Returns whether this page supports/requests to be saved when other pages are 
		/// triggered by showing another page or triggering VisualManagerSavehandling
		/// In case of 'true', saving will be automatically called.
		/// </summary>
		bool SaveOnTabChanged { get; }
	}


}
