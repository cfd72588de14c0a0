using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Online;
using Zallevia.ElreVia.Contract.Runtime;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
    /// <summary>
    /// A job on an online device: sends one service, hands its answer to <see cref="ProcessServiceResult"/>,
    /// and sends it again while <see cref="CheckRetry"/> asks for it.
    /// </summary>
    public abstract class OnlineJob
    {
        protected OnlineJob(IOnlineDevice onlineDevice)
        {
            OnlineDevice = onlineDevice;
        }

        public IOnlineDevice OnlineDevice { get; }

        public CmpError ErrorCode { get; protected set; }

        public string ErrorMessage { get; protected set; }

        protected async Task ExecuteServiceAsync(IServiceWriter writer, int timeoutMs, CancellationToken token)
        {
            do
            {
                ErrorCode = CmpError.CMPERR_OK;
                var service = Task.Run(() => OnlineDevice.ExecuteService(writer), token);
                if (await Task.WhenAny(service, Task.Delay(timeoutMs, token)) != service)
                {
                    if (!token.IsCancellationRequested)
                    {
                        OnTimeout();
                    }
                    return;
                }

                ProcessServiceResult(await service);
            }
            while (CheckRetry() && !token.IsCancellationRequested);
        }

        protected virtual bool CheckRetry() => false;

        protected virtual void OnTimeout()
        {
        }

        protected abstract void ProcessServiceResult(IServiceReader serviceReader);

        /// <summary>Reads the rest of the tag as a value of the given type and gives its text.</summary>
        public static string GetStringFromService(IServiceTagReader serviceTagReader, TypeClass type)
        {
            var bytes = serviceTagReader.ReadBytes();
            switch (type)
            {
                case TypeClass.String:
                    return Encoding.ASCII.GetString(bytes).TrimEnd('\0');
                case TypeClass.WString:
                    return Encoding.Unicode.GetString(bytes).TrimEnd('\0');
                default:
                    return bytes.Take(8).Select((b, i) => (ulong)b << (8 * i)).Aggregate(0UL, (v, b) => v | b).ToString();
            }
        }
    }
}
