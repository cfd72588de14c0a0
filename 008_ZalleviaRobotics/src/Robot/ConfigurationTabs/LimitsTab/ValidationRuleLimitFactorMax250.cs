/*
 * Limits the inherited limit-factor validation rule to a maximum of 250.
 */
using System.Windows.Controls;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab
{
    public class ValidationRuleLimitFactorMax250 : ValidationRuleLimitFactor
    {
        protected override double MaxLimitVal { get; } = 250;
    }
}
