/*
 * The direction an item is synced in: none, to local, or to target.
 */
namespace Zallevia.Robotics.FTLSync.Model
{
    public enum SyncAction
    {
        None,
        ToLocal,
        ToTarget,
    }
}
