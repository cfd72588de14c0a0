/*
 * Supplies the output base, exponent conversion and exponent signs for formatting.
 */
namespace _3S.ElreVia.Utilities
{
	public interface IFormatTraits
	{
		int OutputBase { get; }

		int GetOutputExponent(int iExp);

		string PositiveExponentSymbol { get; }
		string NegativeExponentSymbol { get; }

	}
}
