/*
 * Declares an undoable action that is set up from a visualization meta object plus elements to
 * delete and insert, and reports a replacement count.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IElementReplacementAction : _3S.ElreVia.Core.Objects.IUndoableAction
	{
		int CountReplacements
		{
			get;
		}


		void Initialize(_3S.ElreVia.Core.Objects.IMetaObject moVisu, System.Collections.Generic.ICollection<IVisualElem> collElemsToDelete, System.Collections.Generic.ICollection<IVisualElem> collElemsToInsert);
	}

}
