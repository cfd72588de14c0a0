using System.Threading;
using System.Threading.Tasks;

namespace Zallevia.Robotics.FTLValidation.Interface
{
    public interface IFTLValidator
    {
        /// <summary>
        /// Validates the provided <paramref name="ftlObject">object</paramref>
        /// </summary>
        /// <typeparam name="T">any elrevia object</typeparam>
        /// <param name="ftlObject">the object to validate</param>
        /// <param name="ct">the cancellation token that can be used to cancel the operation</param>
        /// <returns></returns>
        Task<IFTLValidationResult> ValidateAsync<T>(T ftlObject, CancellationToken ct = default);
    }
}
