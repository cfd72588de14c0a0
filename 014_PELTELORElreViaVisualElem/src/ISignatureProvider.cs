namespace _3S.ElreVia.VisualElem
{
	using _3S.ElreVia.Core.LanguageModel;

	/// <summary>
	/// Provides information about a system
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISignatureProvider
	{
		/// <summary>
		/// Returns a signature for a type name.
		/// </summary>
		/// <param name="name">Signature to seek.</param>
		/// <returns>Signature, if found; otherwise null.</returns>
		ISignature FindSignature(string name);
	}
}
