/*
 * Declares marker attributes for nullability, string-format methods, invoker parameter names and
 * property-change notifier methods. Each AttributeUsage limits where its attribute may be placed,
 * and none of the types holds logic beyond storing a constructor argument.
 */
namespace Zallevia.FunctionTool.ElreViaWPF.Annotations
{
    /// <summary>
    /// Carries no data, so placing it only marks the target. This one and NotNull may also go on
    /// events, unlike ItemNotNull and ItemCanBeNull.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field |
                           System.AttributeTargets.Event | System.AttributeTargets.Parameter | System.AttributeTargets.Delegate)]
    public sealed class CanBeNullAttribute : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field |
                           System.AttributeTargets.Event | System.AttributeTargets.Parameter | System.AttributeTargets.Delegate)]
    public sealed class NotNullAttribute : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field |
                           System.AttributeTargets.Parameter | System.AttributeTargets.Delegate)]
    public sealed class ItemNotNullAttribute : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field |
                           System.AttributeTargets.Parameter | System.AttributeTargets.Delegate)]
    public sealed class ItemCanBeNullAttribute : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Constructor | System.AttributeTargets.Method |
                           System.AttributeTargets.Property | System.AttributeTargets.Delegate)]
    public sealed class StringFormatMethodAttribute : System.Attribute
    {
        /// <summary>
        /// FormatParameterName is set only here, and the private setter keeps it fixed afterwards.
        /// The string is stored as given, null included.
        /// </summary>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            this.FormatParameterName = formatParameterName;
        }

        public string FormatParameterName { get; private set; }
    }

    /// <summary>
    /// Only parameters may carry this marker.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : System.Attribute
    {
    }
}

namespace Zallevia.FunctionTool.ElreViaWPF.Annotations
{
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : System.Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        /// <summary>
        /// The two constructors let the attribute be applied with or without a parameter name. The
        /// parameterless one leaves ParameterName null.
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            this.ParameterName = parameterName;
        }

        public string ParameterName { get; private set; }
    }
}
