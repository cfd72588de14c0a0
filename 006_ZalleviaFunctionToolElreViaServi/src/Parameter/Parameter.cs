/*
 * Extends the DataElement wrapper for elements that are IParameter, adding id, download and
 * channel members on top of every inherited data-element member.
 */
using System.Windows.Threading;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract.Parameter;
using Zallevia.Common.Contract;
using JetBrains.Annotations;

namespace Zallevia.FunctionTool.ElreViaService.Parameter
{
    internal class Parameter : DataElement, ICdsParameter
    {
        [NotNull]
        private static readonly Log _logger = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public Parameter(IParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Hides the base InnerObject behind an IParameter view. The cast holds because the
        /// constructor only accepts IParameter.
        /// </summary>
        public new IParameter InnerObject => (IParameter) base.InnerObject;

        public long Id => InnerObject.Id;

        public bool Download => InnerObject.Download;

        /// <summary>
        /// Callers should check this first, because SetDownload does nothing when the inner object
        /// is not IParameter4.
        /// </summary>
        public bool CanSetDownload => InnerObject is IParameter4;

        public void SetDownload(bool bDownload)
        {
            ElreVia.Singleton.Invoke(() =>
            {
                if (InnerObject is IParameter4 parameter4)
                {
                    parameter4.SetDownload(bDownload);
                }
            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Converts by underlying numeric value, not by name.
        /// </summary>
        public CdsChannelType ChannelType => (CdsChannelType)InnerObject.ChannelType;

        public override string Value
        {
            get => base.Value;
            // The base setter also goes through Invoke, so this assignment passes through Invoke
            // twice, one call inside the other.
            set => ElreVia.Singleton.Invoke(() => base.Value = value, DispatcherPriority.Normal);
        }
    }
}
