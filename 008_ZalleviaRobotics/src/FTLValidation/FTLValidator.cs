using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using Zallevia.Robotics.FTLValidation.Interface;
using Zallevia.Robotics.Resources;
using Zallevia.Robotics.Robot.RobotObjectHandle;

namespace Zallevia.Robotics.FTLValidation
{
    public class FTLValidator : IFTLValidator, IStructuredLanguageModelProvider
    {
        [DefaultSerialization("FTLWarningGvlGuid")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public Guid FTLWarningGvlGuid = Guid.NewGuid();

        /// <summary>
        /// ValidateAsync fills this list and the language model reads it, so only the latest
        /// validation's messages ever reach a compile.
        /// </summary>
        public List<string> FTLWarningMessages { get; set; } = new List<string>();

        public FTLValidator()
        {
            // attach FTL BeforeCompile with the ILanguageModelProvider
            try
            {
                // If the language model manager is unavailable, the NullReferenceException is
                // swallowed and the validator simply runs without the compile hook.
                APEnvironment.LanguageModelMgr.BeforeCompile += LanguageModelMgrOnBeforeCompile;
            }
            catch (NullReferenceException)
            {
                // ignore
            }
        }

        public async Task<IFTLValidationResult> ValidateAsync<T>(T ftlObject, CancellationToken ct = default)
        {
            var ftlValidationResult = new FTLValidationResult();

            // The list is cleared first so that messages from an earlier run never reach the next
            // compile, even when this call ends valid or canceled.
            FTLWarningMessages.Clear();

            if (ct.IsCancellationRequested)
                return CreateCancellationRequestedResult(ftlValidationResult);

            // These type checks alone decide validity; no branch looks at the object's contents.
            // Each valid result is a new object, so ftlValidationResult is used only for the
            // cancellation and failure paths.
            if (ftlObject is IFTLProjectContainerObject)
            {
                return new FTLValidationResult {IsValid = true};
            }
            else if (ftlObject is IRobotObjectHandle)
            {
                return new FTLValidationResult() { IsValid = true };
            }
            else if (ftlObject is IFTLGlobalVarList)
            {
                return new FTLValidationResult() { IsValid = true };
            }
            else if (ftlObject is IFTLProjectObject)
            {
                return new FTLValidationResult() { IsValid = true };
            }
            else if (ftlObject is IFTLProjectVariablesObject)
            {
                return new FTLValidationResult() { IsValid = true };
            }
            else if (ftlObject is IFTLProgramObject)
            {
                return new FTLValidationResult() { IsValid = true };
            }

            // Reached only for unsupported types, including null, because a null value matches
            // none of the type checks above.
            if (ct.IsCancellationRequested)
                return CreateCancellationRequestedResult(ftlValidationResult);

            // not supported FTL type
            var validationFailedMessage = string.Format(Resources.Resources.Error_FTL_FailedToValidateObjectType, ftlObject);

            ftlValidationResult.IsValid = false;
            ftlValidationResult.ErrorMessage = validationFailedMessage;

            // The same text is also queued as a compiler warning for the GVL snippet built below.
            FTLWarningMessages.Add(validationFailedMessage);

            return ftlValidationResult;
        }

        /// <summary>
        /// Sets the flag and message on the result passed in and returns that same result, so
        /// callers can return it directly; with an empty argument array, the resource text is used
        /// without substitutions.
        /// </summary>
        private static IFTLValidationResult CreateCancellationRequestedResult(IFTLValidationResult ftlValidationResult)
        {
            ftlValidationResult.IsValid = false;
            ftlValidationResult.ErrorMessage = string.Format(Resources.Resources.Error_CanceledValidation, Array.Empty<object>());
            return ftlValidationResult;
        }

        private void LanguageModelMgrOnBeforeCompile(object sender, CompileEventArgs e)
        {
            try
            {
                // Registers this instance with the language model manager before each compile so
                // the warning block is included; any exception is ignored so the compile can go
                // on.
                APEnvironment.LanguageModelMgr.PutLanguageModel(this, false);
            }
            catch (Exception)
            {
                // Ignore exceptions
            }
        }

        private string GetDeclarationSnippetForWarningGvl()
        {
            // With no messages the method returns an empty string, so no warning block is produced
            // after a passing validation.
            if (FTLWarningMessages == null || FTLWarningMessages.Count <= 0) return "";

            var warningDeclaration = new StringBuilder();
            // Marks the block with the link-always attribute so it is linked even though nothing
            // references it.
            warningDeclaration.AppendLine($"{{attribute '{CompileAttributes.ATTRIBUTE_LINK_ALWAYS}'}}");
            warningDeclaration.AppendLine("VAR_GLOBAL");
            warningDeclaration.AppendLine("{messageguid '" + FTLWarningGvlGuid + "'}{p 0}");

            foreach (var message in FTLWarningMessages)
            {
                warningDeclaration.AppendLine(
                    "{warning '" + Resources.Resources.FTLValidation + ": " + message.Replace("'", "\"") + "' show_precompile show_compile}");
            }

            warningDeclaration.AppendLine("END_VAR");
            return warningDeclaration.ToString();
        }

        /// <summary>
        /// Returns the warning block built from the current messages, so its content always
        /// reflects the most recent ValidateAsync call.
        /// </summary>
        public string GetLanguageModel()
        {
            return GetDeclarationSnippetForWarningGvl();
        }
    }
}
