/*
 * Steps of a trie walk: moving up, moving down, or reaching data.
 */
namespace PELTELOR.ElreVia.Utilities
{
	public enum TrieWalkStep
	{
		Up,
		Down,
		Data,
	}
}
