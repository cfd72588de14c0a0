/*
 * Extends the source position contract with one settable flag that marks a position as a sub-value
 * conversion.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IVisualSourcePosition6 : IVisualSourcePosition5 {
		#region Linien-SourcePositions
		#region [0x01] SubValues
		bool IsSubValueConversion
		{
			get;
			set;
		}

		#endregion
		#endregion

	}
}
