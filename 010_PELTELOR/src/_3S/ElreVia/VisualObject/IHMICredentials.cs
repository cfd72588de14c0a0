using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Describes a user login in order for the HMI to be able to access PLC resources
    /// </summary>
    [ReleasedInterface]
    public interface IHMICredentials
    {
        /// <summary>
        /// Name of logged on user at runtime
        /// Leave this empty to cause the HMI to log in as anonymous user
        /// If either Username or Password are set, the PLC will only allow access to protected PLC variables without PLC variable attribute rights if the user is an admin or if the Username equals the name of the PLC Project
        /// </summary>
        string Username { get; set; }

        /// <summary>
        /// Password of logged on user at runtime
        /// Leave this empty to cause the HMI to log in as anonymous user
        /// If either Username or Password are set, the PLC will only allow access to protected PLC variables without PLC variable attribute rights if the user is an admin or if the Username equals the name of the PLC Project
        /// </summary>
        string Password { get; set; }
    }
}
