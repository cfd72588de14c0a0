// Stands in for the Zallevia suite's contracts (Zallevia.ElreVia.Contract.View): the state of the suite's window.
namespace Zallevia.ElreVia.Contract.View
{
	public enum WindowState
	{
		Normal,
		Minimized,
		Maximized,
	}
}
