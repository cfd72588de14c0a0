/*
 * Lets the user move and copy project-structure nodes in the navigator tree with the keyboard and
 * with drag and drop. Shift+Up/Down is passed to the NavigatorViewModel to move the selected item.
 * A left press records the start point and the pressed TreeViewItem. Once the mouse passes the
 * system drag threshold, the selected node is serialized into a drag-data object and a drag
 * starts; that object's type is created by reflection from a loaded plug-in assembly. DragEnter
 * and DragOver first let the host's interception provider choose the effect, and otherwise pick
 * Copy or Move. Drop runs the same negotiation, removes the sources for a move and pastes the data
 * under the target inside one compound undo action, which is undone unless the drop ends handled.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.Utilities;
using Zallevia.CustomControls;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaWPF.ViewModels;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Zallevia.FunctionTool.ElreViaWPF.Views
{
    using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

    public partial class NavigatorView : UserControl
    {
        /// <summary>
        /// Format name for the serialized payload in the DataObject; the drag source, DragOver and
        /// Drop must all use this same name.
        /// </summary>
        private const string NavigatorDragDataName = "NavigatorDragData";
        /// <summary>
        /// Mouse position at the left press, relative to the root; MouseMove compares it against
        /// the system drag threshold.
        /// </summary>
        private Point _dragStart;
        /// <summary>
        /// Item under the pointer at the left press; it is null after the button is released or
        /// after a drag, which stops MouseMove from starting a drag.
        /// </summary>
        private TreeViewItem _dragItem;
        private Type _elreviaDragDataType;

        public NavigatorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finds the drag-data type by its full name in the assembly loaded as
        /// NavigatorControl.plugin. It returns null while that assembly is not loaded or lacks the
        /// type, and then no drag starts.
        /// </summary>
        private Type ElreViaDragDataType
        {
            get
            {
                // Only a found type is cached, so a null result is looked up again on the next
                // access.
                if (_elreviaDragDataType != null)
                {
                    return _elreviaDragDataType;
                }

                var navigatorControlAssembly =
                        AppDomain.CurrentDomain.GetAssemblies().
                            FirstOrDefault(a => string.Equals(a.GetName().Name, "NavigatorControl.plugin",
                                StringComparison.InvariantCultureIgnoreCase));
                _elreviaDragDataType = navigatorControlAssembly?.GetType("_3S.ElreVia.NavigatorControl.DragData");

                return _elreviaDragDataType;
            }
        }

        private void FrameworkElement_OnContextMenuOpening(object sender, ContextMenuEventArgs args)
        {
        }

        /// <summary>
        /// Shift+Up asks the view model to move the selected item by -1 and Shift+Down by +1. The
        /// key counts as handled only when MoveSelectedItem reports success, so otherwise normal
        /// tree navigation still runs. Because this is the tunnelling preview event, it runs before
        /// the TreeView handles the arrow key.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    var vm = DataContext as NavigatorViewModel;
                    if (vm != null)
                    {
                        e.Handled = vm.MoveSelectedItem(e.Key == Key.Up ? -1 : 1);
                    }
                }
            }

            base.OnPreviewKeyDown(e);
        }

        private void TreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragStart = e.GetPosition(null);
            // OriginalSource can be an inner element of the item template, so the code walks up to
            // the containing TreeViewItem; this gives null when the press lands outside any item.
            _dragItem = FindAncestor<TreeViewItem>((DependencyObject)e.OriginalSource);
        }

        // XC-531: We have to reset the _dragItem on MouseUp to make it work as designed
        //i.e. to only drag the right clicked item. Otherwise the drag-operation will resulting in an item
        //that was previously selected by the user and that was not clicked just now
        private void TreeView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _dragItem = null;
        }

        private void TreeView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && _dragItem != null)
            {
                // Example: with a vertical threshold of 4, a move from (100,50) to (103,55) gives
                // a diff of (-3,-5), and because 5 > 4 the drag starts.
                var diff = _dragStart - e.GetPosition(null);
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    var tree = (ZalleviaTreeView)sender;
                    // The node that gets dragged is the tree's SelectedItem; _dragItem only serves
                    // as the drag source element passed to DoDragDrop.
                    var selectedItem = tree.SelectedItem as NavigatorItemViewModel;
                    if (selectedItem == null)
                    {
                        return;
                    }

                    try
                    {
                        // The plug-in type is instantiated and wrapped; a missing type or an
                        // invalid wrapper ends the attempt quietly without starting a drag.
                        var nav = ElreViaDragDataType != null ? new NavigatorDragData((INavigatorDragData)Activator.CreateInstance(ElreViaDragDataType)) : null;
                        if (nav == null || !nav.IsValid)
                        {
                            return;
                        }

                        var psNode = selectedItem.PsNode;
                        var ps = APEnvironment.ObjectMgr.GetProjectStructure(psNode.ProjectHandle);
                        // The node's editor views are saved before CopyToStream reads the node.
                        APEnvironment.Frame.SaveEditorViews(psNode.ProjectHandle, psNode.ObjectGuid);

                        using (var memoryStream = new ChunkedMemoryStream())
                        {
                            ps.CopyToStream(new[] { psNode }, memoryStream, true);
                            // The node is serialized into a chunked stream whose bytes become the
                            // payload's ObjectData.
                            nav.ObjectData = memoryStream.ToArray();
                        }
                        // The source process id and project handle let DragOver and Drop force a
                        // copy when the drag comes from another process or project.
                        nav.SourceProcessHandle = Process.GetCurrentProcess().Id;
                        nav.SourceProjectHandle = ps.ProjectHandle;
                        // Devices is the same structured view that the drop side uses for
                        // interception events and for pasting.
                        nav.SourceStructuredViewGuid = TypeGuids.StructuredViews.Devices;
                        nav.ObjectGuids = new[] { psNode.ObjectGuid };

                        // The payload travels as a byte array under the custom format name; the
                        // receiving handlers rebuild it with NavigatorDragData.Create.
                        DataObject dataObject = new DataObject(NavigatorDragDataName, nav.ToArray());
                        // DoDragDrop blocks until the drop completes or is cancelled; _dragItem is
                        // then cleared so further moves with the button held do not start another
                        // drag.
                        DragDrop.DoDragDrop(_dragItem, dataObject, DragDropEffects.Copy | DragDropEffects.Move);
                        _dragItem = null;
                    }
                    catch (Exception ex)
                    {
                        // Any failure while preparing or running the drag is reported through the
                        // message service instead of leaving the mouse handler.
                        APEnvironment.Engine.MessageService.Error(ex.Message);
                    }
                }
            }
        }

        private void TreeView_Drop(object sender, DragEventArgs e)
        {
            try
            {
                TreeViewItem treeViewItem;
                IPSNode target;
                // The drop is refused unless the payload format is present and the pointer is over
                // a TreeViewItem whose view model carries a project-structure node.
                if (!e.Data.GetDataPresent(NavigatorDragDataName) ||
                    (treeViewItem = FindAncestor<TreeViewItem>((DependencyObject)e.OriginalSource)) == null ||
                     (target = (treeViewItem.DataContext as NavigatorItemViewModel)?.PsNode) == null)
                {
                    e.Effects = DragDropEffects.None;
                    return;
                }

                // The object manager is cast so that interception handlers see the drop first; a
                // failed cast is reported by the outer catch.
                ISVInterceptionProvider4 provider = (ISVInterceptionProvider4)APEnvironment.ObjectMgr;

                // The WPF data is rewrapped in a WinForms DataObject, and the WPF effects are cast
                // to the WinForms enum, whose flag values are the same.
                var dragDropEventArgs = new SVNodesDragDropEventArgs(target.ProjectHandle, target.ObjectGuid,
                    new System.Windows.Forms.DataObject(NavigatorDragDataName, e.Data.GetData(NavigatorDragDataName)), (System.Windows.Forms.DragDropEffects)e.Effects);
                provider.RaiseNodesDragDrop(APEnvironment.ObjectMgr.GetStructuredView(target.ProjectHandle, TypeGuids.StructuredViews.Devices), dragDropEventArgs);
                // The handlers' result is masked to Move and Copy; for example, Copy|Link becomes
                // Copy, and None skips the paste entirely.
                e.Effects = (DragDropEffects)((int)dragDropEventArgs.Effects & (int)(DragDropEffects.Move | DragDropEffects.Copy));
                if (e.Effects != DragDropEffects.None)
                {
                    // The payload is decoded only after the handlers allow the drop, so that its
                    // source process and project can be compared with the current ones.
                    var nav = NavigatorDragData.Create((byte[])e.Data.GetData(NavigatorDragDataName));
                    var ps = APEnvironment.ObjectMgr.GetProjectStructure(target.ProjectHandle);
                    if (CtrlPressed(e.KeyStates) ||
                        nav.SourceProcessHandle != Process.GetCurrentProcess().Id ||
                        nav.SourceProjectHandle != ps.ProjectHandle)
                    {
                        // Holding Ctrl, or a different source process or project, keeps only the
                        // Copy bit, so the sources are never removed in those cases.
                        e.Effects &= DragDropEffects.Copy;
                    }

                    var needRemove = e.Effects.HasFlag(DragDropEffects.Move);
                    // For a move, every source guid must pass IsMoveAllowed; if any fails, the
                    // method returns before the undo group opens and nothing changes.
                    if (needRemove && !nav.ObjectGuids.All(objectGuid => IsMoveAllowed(objectGuid)))
                    {
                        return;
                    }
                    // undo text for paste to hint that some elements might be deleted
                    APEnvironment.ObjectMgr.GetUndoManager(target.ProjectHandle).BeginCompoundAction("Drop");
                    // Removal and paste share one compound undo action, so the finally block can
                    // roll the whole drop back with a single Undo.
                    try
                    {
                        // remove by source guids, as this is more deterministic on same or other nodes then PasteNodes with move on conflict
                        if (needRemove)
                        {
                            // The sources are looked up by guid in the target project; guids not
                            // found there are skipped.
                            var toBeRemoved = nav.ObjectGuids.Select(id => ps.FindNode(id, true)).
                                Where(node => node != null);
                            foreach (var node in toBeRemoved)
                            {
                                node.Remove();
                            }
                        }

                        // The paste callback sets this to the names of the skipped objects; it
                        // stays null when nothing was skipped.
                        string[] skippedObjects = null;
                        using (var stream = new ChunkedMemoryStream(nav.ObjectData, false))
                        {
                            var view = APEnvironment.ObjectMgr.GetStructuredView(ps.ProjectHandle, TypeGuids.StructuredViews.Devices);
                            // The paste works on the Devices view node that has the target's guid,
                            // not on the project-structure node itself.
                            var targetNode = view.GetNode(target.ObjectGuid);

                            // The richest available interface is used: IStructuredView7 also
                            // passes PasteFolderHandling.KeepAlways, IStructuredView2 reports
                            // skipped objects, and the plain view does neither.
                            if (view is IStructuredView7 view7)
                            {
                                view7.PasteFromStream(targetNode, stream, TypeGuids.BinaryArchiveReader, null, null, (o, args) => skippedObjects = args.ObjectNames, PasteFolderHandling.KeepAlways);
                            }
                            else if (view is IStructuredView2 view2)
                            {
		                        view2.PasteFromStream(targetNode, stream, TypeGuids.BinaryArchiveReader, null, null, (o, args) => skippedObjects = args.ObjectNames);
                            }
                            else
                            {
                                view.PasteFromStream(targetNode, stream, null, null);
                            }
                        }

                        // Any skipped object shows an error dialog and leaves e.Handled false, so
                        // the finally block undoes the whole drop, including the removed sources.
                        if (skippedObjects != null)
                        {
                            ElreVia.Singleton.GetInstance<SuiteUI.Contract.Dialog.IHostDialogService>().ShowMessageDialogAsync(
                                $"{Properties.Resources.Elrevia_WPF_SomeObjectsWereSkipped}:\n{string.Join(", ", skippedObjects)}",
                                Properties.Resources.Elrevia_WPF_DropError,
                                SuiteUI.Contract.Dialog.DialogIcon.Error,
                                SuiteUI.PlugInSide.Dialog.DialogButtons.Ok);
                        }
                        else if (!needRemove || nav.ObjectGuids.All(id => ps.FindNode(id, true) != null))
                        {
                            // This is reached only when nothing was skipped and either the drop
                            // was a copy or every moved guid resolves again after the paste; any
                            // other outcome stays unhandled and is undone.
                            e.Handled = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception during removal or paste shows a dialog, and because the
                        // drop stays unhandled, the partial work is undone below.
                        ElreVia.Singleton.GetInstance<SuiteUI.Contract.Dialog.IHostDialogService>().ShowMessageDialogAsync(
                            ex.Message,
                            Properties.Resources.Elrevia_WPF_DropError,
                            SuiteUI.Contract.Dialog.DialogIcon.Error,
                            SuiteUI.PlugInSide.Dialog.DialogButtons.Ok);
                    }
                    finally
                    {
                        // The compound action is closed before any Undo, so that Undo reverts the
                        // removal and the paste as one step.
                        APEnvironment.ObjectMgr.GetUndoManager(target.ProjectHandle).EndCompoundAction();
                        if (!e.Handled)
                        {
                            APEnvironment.ObjectMgr.GetUndoManager(target.ProjectHandle).Undo();
                        }

                        // Update tree selection, if pasted from clipboard
                        (sender as ZalleviaTreeView).GetBindingExpression(ZalleviaTreeView.SelectedItemProperty)?.UpdateSource();
                    }
                }
            }
            catch (SilentOperationCancelledException)
            {
                // A SilentOperationException is turned into a "DragLoopSilenceAbortException" which is internal and cancels the drag and drop silently
                // We do not want to show a message if the user cancelled the drag and drop
                // XC-1222
            }
            catch (Exception ex)
            {
                // Errors outside the paste block, such as from the interception provider or from
                // payload decoding, are only reported through the message service.
                APEnvironment.Engine.MessageService.Error(ex.Message);
            }
        }

        /// <summary>
        /// Chooses the allowed effect while the pointer is over the tree. Interception handlers
        /// decide first; otherwise a drop onto one of the dragged nodes is refused, and Copy or
        /// Move follows the same rules as Drop. Move is then withdrawn when any source fails
        /// IsMoveAllowed. The event is marked handled on every path, including errors.
        /// </summary>
        private void TreeView_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                TreeViewItem treeViewItem;
                IPSNode target;
                if (!e.Data.GetDataPresent(NavigatorDragDataName) ||
                    (treeViewItem = FindAncestor<TreeViewItem>((DependencyObject)e.OriginalSource)) == null ||
                      (target = (treeViewItem.DataContext as NavigatorItemViewModel)?.PsNode) == null)
                {
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                    return;
                }

                ISVInterceptionProvider4 provider = (ISVInterceptionProvider4)APEnvironment.ObjectMgr;

                var dragDropEventArgs = new SVNodesDragOverEventArgs(target.ProjectHandle, target.ObjectGuid,
                    new System.Windows.Forms.DataObject(NavigatorDragDataName, e.Data.GetData(NavigatorDragDataName)), (System.Windows.Forms.DragDropEffects)e.Effects, (int)e.KeyStates, true);
                provider.RaiseNodesDragOver(APEnvironment.ObjectMgr.GetStructuredView(target.ProjectHandle, TypeGuids.StructuredViews.Devices), dragDropEventArgs);

                var nav = NavigatorDragData.Create((byte[])e.Data.GetData(NavigatorDragDataName));
                if (dragDropEventArgs.Handled)
                {
                    // When a handler claims the event, its effect is taken as it is, without the
                    // Move/Copy mask that Drop applies.
                    e.Effects = (DragDropEffects)dragDropEventArgs.Effects;
                }
                else
                {
                    var ps = APEnvironment.ObjectMgr.GetProjectStructure(target.ProjectHandle);
                    // Guids not found in the target project drop out before the comparison with
                    // the hover target.
                    if (nav.ObjectGuids.Select(id => ps.FindNode(id, true)).
                        // We can't move a node to itself
                        Where(node => node != null).ToHashSet().Contains(target))
                    {
                        e.Effects = DragDropEffects.None;
                    }
                    else
                    {
                        // Example: a drag within the same process and project without Ctrl gives
                        // Move, while holding Ctrl gives Copy.
                        e.Effects = CtrlPressed(e.KeyStates) ||
                            nav.SourceProcessHandle != Process.GetCurrentProcess().Id ||
                            nav.SourceProjectHandle != ps.ProjectHandle ? DragDropEffects.Copy : DragDropEffects.Move;
                    }
                }

                // This check also covers effects chosen by handlers; for example, Move|Copy with a
                // protected source leaves only Copy.
                if (e.Effects.HasFlag(DragDropEffects.Move) && nav.ObjectGuids.Any(objectGuid => !IsMoveAllowed(objectGuid)))
                {
                    e.Effects &= ~DragDropEffects.Move;
                }

                e.Handled = true;
            }
            catch
            {
                // Something went wrong, make drag and drop unavailable
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// A move counts as allowed unless the command manager reports the Delete command disabled
        /// for the source object, because a move removes the source during Drop.
        /// </summary>
        private bool IsMoveAllowed(Guid sourceObjectGuid)
        {
            // IManageCommandSvc2.IsObjectCommandDisabled is implemented with weak usability, so there are some false positives, i.e. it assumes also parent's nodes rights
            // !!! example: In NM5 CNC axis groups are grayed in NavigatorView, but the op is still possible
	         if (ElreVia.Singleton.CommandManager.IsObjectCommandDisabled(sourceObjectGuid, TypeGuids.Commands.Edit.Delete))
            {
                return false;
            }
            return true;
        }

        private void TreeView_DragEnter(object sender, DragEventArgs e)
        {
            // DragEnter uses the same logic as DragOver, so the effect is right from the moment
            // the pointer enters the tree.
            TreeView_DragOver(sender, e);
        }

        private bool CtrlPressed(DragDropKeyStates keyStates)
        {
            // This is a bit test, so it is also true when other keys or mouse buttons are held
            // along with Ctrl.
            return (keyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey;
        }

        /// <summary>
        /// Walks up the visual tree starting at current itself and returns the first T, or null at
        /// the root. VisualTreeHelper.GetParent needs a non-null Visual or Visual3D at each step.
        /// </summary>
        private static T FindAncestor<T>(DependencyObject current)
           where T : DependencyObject
        {
            do
            {
                if (current is T dependencyObject)
                {
                    return dependencyObject;
                }

                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }
    }
}
