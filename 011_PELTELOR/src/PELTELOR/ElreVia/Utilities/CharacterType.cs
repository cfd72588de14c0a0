/*
 * Classifies a character as whitespace, word character or symbol.
 */
namespace PELTELOR.ElreVia.Utilities
{
    internal enum CharacterType
    {
        Whitespace,
        WordChar,
        Symbol
    }
}
