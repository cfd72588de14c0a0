/*
 * A settable holder for a validation outcome: whether it passed and, if not, why.
 */
using Zallevia.Robotics.FTLValidation.Interface;

namespace Zallevia.Robotics.FTLValidation
{
    public class FTLValidationResult : IFTLValidationResult
    {
        public bool IsValid { get; set; }
        public string ErrorMessage { get; set; }
    }
}
