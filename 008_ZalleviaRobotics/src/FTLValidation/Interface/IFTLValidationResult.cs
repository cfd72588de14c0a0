/*
 * The outcome of a validation: a pass flag and an error message, both settable.
 */
namespace Zallevia.Robotics.FTLValidation.Interface
{
    public interface IFTLValidationResult
    {
        bool IsValid { get; set; }
        string ErrorMessage { get; set; }
    }
}
