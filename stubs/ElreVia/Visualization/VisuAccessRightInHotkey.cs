// Stands in for the ElreVia IDE's visualization components: the component that
// ComponentManager creates for IVisuAccessRightInHotkey; it holds what it is given.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.VisualElem;

namespace _3S.ElreVia.Visualization
{
	[TypeGuid("{AFDE2F51-2A57-4A62-91B1-144A99B167C9}")]
	public class VisuAccessRightInHotkey : IVisuAccessRightInHotkey
	{
		public string GroupName { get; set; }

		public int GroupId { get; set; }

		public bool IsOperable { get; set; }
	}
}
