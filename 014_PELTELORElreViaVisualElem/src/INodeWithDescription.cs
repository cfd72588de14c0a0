/*
 * Gives a description text ID and a flag for using the parent's description.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
