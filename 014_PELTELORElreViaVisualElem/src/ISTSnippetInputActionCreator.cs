namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]	
	public interface ISTSnippetInputActionCreator : IInputActionCreator
	{
		string STSnippet
		{
			set;
			get;
		}
	}
}
