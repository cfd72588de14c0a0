namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INodeWithDescription
	{
		string DescriptionTextId
		{
			get;
		}

		bool UseParentDescription
		{
			get;
		}
	}
}
