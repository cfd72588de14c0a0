/*
 * Lets an entry report the key it is stored under.
 */
namespace _3S.ElreVia.Utilities
{
    public interface IIndexedDictionaryEntry
    {
        object GetKey();
    }
}
