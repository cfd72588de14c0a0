namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IScriptIdentification
	{
		int ScriptIdentification
		{
			get; 
			set;
		}
	}
}
