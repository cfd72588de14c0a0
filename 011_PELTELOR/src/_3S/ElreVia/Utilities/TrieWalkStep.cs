/*
 * Steps of a trie walk: moving up, moving down, or reaching data.
 */
namespace _3S.ElreVia.Utilities
{
	public enum TrieWalkStep
	{
		Up,
		Down,
		Data,
	}
}
