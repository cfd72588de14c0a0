/*
 * Declares an input action that exchanges data with a Windows Forms control through Load and Save,
 * and that produces ST code text from code generation data.
 */
namespace _3S.ElreVia.VisualElem
{
	using System.Windows.Forms;
	using _3S.ElreVia.Core.Objects;
	

	/// <summary>
	/// Summary description for IInputAction.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	[_3S.ElreVia.Core.Components.TypeGuidAttribute("{69265815-BA9D-4bec-BFCB-427FB9172844}")]
	public interface IInputAction : IGenericObject
	{
		void Load(Control control, IVisualElem elem);
		void Save(Control control);
		string GenerateSTCode(IInputCodeGenerationData data);
	}

}
