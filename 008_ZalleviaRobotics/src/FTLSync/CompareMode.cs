/*
 * Lists how a comparison runs: fast, full, or for one selected object only.
 */
namespace Zallevia.Robotics.FTLSync
{
    public enum CompareMode
    {
        Fast,
        Full,
        SelectedObject,
    }
}
