/*
 * Adds a Load overload that takes a project handle and an owning object GUID, plus two read-only
 * properties.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputAction2
	{
		void Load(System.Windows.Forms.Control control, int nProjectHandle, System.Guid gdOwningObject, IVisualElem elem);
		bool RequiresElementInstance
		{
			get;
		}
		string LocalizedName
		{
			get;
		}
	}

}
