/*
 * Names the special variables available to input code: element number, owning element, parent
 * visualization, client data and mouse position.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterface()]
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
