/*
 * Validates factor text: the text must be non-empty, parse with float and thousands styles for the
 * given culture, and lie within the inclusive range from MinLimitVal to MaxLimitVal. By default
 * that range is 0 to 100. Both bounds are virtual so derived rules can change them. As in the
 * limit rule, the owner-aware overload records a failure message in the bound item's
 * ErrorMessages, keyed by the resolved source property name, and returns valid results without
 * touching the dictionary.
 */
namespace Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab
{
	using System.Globalization;
	using System.Windows.Controls;
	using System.Windows.Data;

	using Zallevia.Robotics.Resources;

	public class ValidationRuleLimitFactor : ValidationRule
	{
		/// <summary>
		/// The maximum is initialized once per instance, while the minimum is computed on each
		/// read. Overriding either one changes both the check and the range shown in the message.
		/// </summary>
		protected virtual double
			MaxLimitVal { get; } = 100;

		protected virtual double
			MinLimitVal { get { return 0.0; } }

        public override ValidationResult
            Validate(object value, CultureInfo cultureInfo, BindingExpressionBase owner)
        {
            ValidationResult result = this.Validate(value, cultureInfo);

            if (result == ValidationResult.ValidResult) return result;

            BindingExpression expression = (BindingExpression)owner;
            string key = expression.ResolvedSourcePropertyName;
            string message = result.ErrorContent as string;

            if (!(expression.DataItem is ICustomErrorMessages viewModel) || viewModel.ErrorMessages == null)
                return result;

            if (!viewModel.ErrorMessages.ContainsKey(key))
            {
                viewModel.ErrorMessages.Add(key, message);
            }
            else
            {
                viewModel.ErrorMessages[key] = message;
            }

            return result;
        }

        public override ValidationResult
			Validate(object value, CultureInfo cultureInfo)
		{
			string val = value as string ?? "";
			// With an en-US culture, "1,000.5" parses to 1000.5 and then fails the range check,
			// while "1e2" parses to 100 and passes.
			bool parseResult = double.TryParse(val, NumberStyles.Float | NumberStyles.AllowThousands, cultureInfo, out double parsedVal);
			ValidationResult result = ValidationResult.ValidResult;

            // The value must be null or a string, because this direct cast throws for any other
            // type.
            if (string.IsNullOrEmpty((string)value))
			{
				result = new ValidationResult(false, Resources.LimitsTabLabel + " : " +
					Resources.ValidationResult_StringNullOrEmpty_Message + " " + Resources.CurrentValue + ": " + Resources.Empty + ".");
			}
			else if (!parseResult)
			{
				result = new ValidationResult(false, Resources.LimitsTabLabel + " : " + Resources.ValidationResult_InvalidCharacters_Message + " " +
				                                     Resources.CurrentValue + ": " + value + ".");
			}
			else if (parsedVal < this.MinLimitVal || parsedVal > this.MaxLimitVal)
			{
				result = new ValidationResult(false, Resources.LimitsTabLabel + " : " + Resources.ValidationResult_ValueOutOfRange_Message +
					                                     "[" + this.MinLimitVal + ", " + this.MaxLimitVal + "]. " + Resources.CurrentValue + ": " + value + ".");
			}

			return result;
		}
	}
}
