/*
 * Classifies a character as whitespace, word character or symbol.
 */
namespace _3S.ElreVia.Utilities
{
    internal enum CharacterType
    {
        Whitespace,
        WordChar,
        Symbol
    }
}
