/*
 * Adapts the environment's OnlineEventArgs to the contract interface, exposing only the GUID of
 * the object the online event concerns.
 */
using System;
using _3S.ElreVia.Core.Online;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsOnlineEventArgs : ICdsOnlineEventArgs
    {
        private readonly OnlineEventArgs _args;

        public CdsOnlineEventArgs(OnlineEventArgs args)
        {
            _args = args;
        }

        public Guid ObjectGuid => _args.GuidObject;
    }
}
