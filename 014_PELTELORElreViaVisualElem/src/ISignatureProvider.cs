namespace PELTELOR.ElreVia.VisualElem
{
	using PELTELOR.ElreVia.Core.LanguageModel;

	/// <summary>
	/// Provides information about a system
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
