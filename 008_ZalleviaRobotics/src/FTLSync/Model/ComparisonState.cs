/*
 * The states a compared item can be in, from unchecked to equal or unequal.
 */
namespace Zallevia.Robotics.FTLSync.Model
{
    public enum ComparisonState
    {
        Unchecked,
        LocalOnly,
        TargetOnly,
        Equal,
        Unequal,
        None,
    }
}
