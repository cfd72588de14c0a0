/*
 * Lets an entry report the key it is stored under.
 */
namespace PELTELOR.ElreVia.Utilities
{
    public interface IIndexedDictionaryEntry
    {
        object GetKey();
    }
}
