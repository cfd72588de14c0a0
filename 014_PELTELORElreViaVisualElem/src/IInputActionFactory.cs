/*
 * Describes a factory by name, description, category and two icons; the factory builds a control,
 * checks availability for an element and event, and creates actions.
 */
namespace _3S.ElreVia.VisualElem
{
	using System.Drawing;
	using System.Windows.Forms;
    

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionFactory
	{
		string Name
		{
			get;
		}

		string Description
		{
			get;
		}


		string Category
		{
			get;
		}


		Icon SmallIcon
		{
			get;
		}

		Icon LargeIcon
		{
			get;
		}

		Control CreateControl();

		bool IsAvailable(IVisualElem elem, string stEvent);

		IInputAction CreateInputAction();
	}
}
