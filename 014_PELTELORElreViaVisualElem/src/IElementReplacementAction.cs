namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IElementReplacementAction : PELTELOR.ElreVia.Core.Objects.IUndoableAction
	{
		int CountReplacements
		{
			get;
		}


		void Initialize(PELTELOR.ElreVia.Core.Objects.IMetaObject moVisu, System.Collections.Generic.ICollection<IVisualElem> collElemsToDelete, System.Collections.Generic.ICollection<IVisualElem> collElemsToInsert);
	}

}
