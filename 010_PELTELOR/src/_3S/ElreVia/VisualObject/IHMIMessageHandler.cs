using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// This interface provides methods to filter and handle specific <see cref="IMessage"/>s of a HMI Build
    /// </summary>
    [ReleasedInterface]
    public interface IHMIMessageHandler
    {
        /// <summary>
        /// Perform any neccessary initialization tasks before HandleMessage can be called.
        /// </summary>
        void Start();

        /// <summary>
        /// Handle a message while building a HMI
        /// </summary>
        /// <param name="msg"></param>
        void HandleMessage(IMessage msg);

        /// <summary>
        /// Perform any neccessary finalization tasks when HandleMessage is done.
        /// </summary>
        void End();
    }
}
