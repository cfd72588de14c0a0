/*
 * WPF validation rule for the tool offset text. The two-argument Validate rejects empty text, text
 * that is not a double, and values below 0, and builds each message from resources. The
 * three-argument overload runs that check and, when it fails, writes the message into the bound
 * data item's ErrorMessages when that item implements ICustomErrorMessages.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using Zallevia.Robotics.Resources;

namespace Zallevia.Robotics.Robot.ConfigurationTabs
{
    namespace ToolTab
    {
        public class ValidationRuleToolOffset : ValidationRule
        {

            private const double MIN_OFFSET_VAL = 0;

            public override ValidationResult Validate(object value, CultureInfo cultureInfo, BindingExpressionBase owner)
            {
                ValidationResult res = Validate(value, cultureInfo);
                // A valid value removes any entry stored earlier under the same key and returns here.
                if (res == ValidationResult.ValidResult)
                {
                    if (owner is BindingExpression validExp && validExp.ResolvedSourcePropertyName != null
                        && validExp.DataItem is ICustomErrorMessages validContext && validContext.ErrorMessages != null)
                    {
                        validContext.ErrorMessages.Remove(validExp.ResolvedSourcePropertyName);
                    }
                    return res;
                }

                var bindingExp = (BindingExpression)owner;
                // The key is the name of the bound source property, so each property keeps at most
                // one message, and a later failure overwrites the earlier text.
                string key = bindingExp.ResolvedSourcePropertyName;
                string msg = res.ErrorContent as string;

                if (bindingExp.DataItem is ICustomErrorMessages dataContext && dataContext.ErrorMessages != null)
                {
                    if (!dataContext.ErrorMessages.ContainsKey(key))
                    {
                        dataContext.ErrorMessages.Add(key, msg);
                    }
                    else
                    {
                        dataContext.ErrorMessages[key] = msg;
                    }
                }

                return res;
            }

            public override ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                // The parse uses the cultureInfo argument. For
                // example, "" and null fail as empty, "abc" fails as invalid characters, "-2.5"
                // parses but is below 0, and "0" passes.
                bool result = double.TryParse(value as string ?? "", NumberStyles.Float | NumberStyles.AllowThousands, cultureInfo, out double val);
                var validationResult = ValidationResult.ValidResult;

                if (string.IsNullOrEmpty((string)value))
                {
                    validationResult =
                        new ValidationResult(false, $"{Resources.Resources.ToolOffsetLabel} : {Resources.Resources.ValidationResult_StringNullOrEmpty_Message} {Resources.Resources.CurrentValue}: {Resources.Resources.Empty}.");
                }
                else if (!result)
                {
                    validationResult =
                        new ValidationResult(false, $"{Resources.Resources.ToolOffsetLabel} : {Resources.Resources.ValidationResult_InvalidCharacters_Message} {Resources.Resources.CurrentValue}: {value}.");
                }
                else if (val < MIN_OFFSET_VAL)
                {
                    // The minimum value is written straight after the resource text, with no
                    // separator.
                    validationResult =
                        new ValidationResult(false, $"{Resources.Resources.ToolOffsetLabel} : {Resources.Resources.ValidationRule_SmallerThanMinOffsetVal_Message}{MIN_OFFSET_VAL}. {Resources.Resources.CurrentValue}: {value}.");
                }
                return validationResult;
            }
        }
    }
}
