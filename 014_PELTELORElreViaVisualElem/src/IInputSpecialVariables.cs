namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterface()]
	public interface IInputSpecialVariables
	{
		string ElementNumberVariable
		{
			get;
		}

		string OwningElementVariable
		{
			get;
		}

		string ParentVisuVariable
		{
			get;
		}

		string ClientDataVariable
		{
			get;
		}

		string MousePositionVariable
		{
			get;
		}
	}
}
