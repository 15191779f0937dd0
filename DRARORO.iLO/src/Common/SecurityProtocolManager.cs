/*
 * Switches the process-wide ServicePointManager protocol set to TLS 1.0, 1.1 and 1.2, then puts
 * back whatever was set when the instance was created. The intended order is to construct the
 * instance, call SetSecurityProctocol before the requests, then call ResetSecurityProtocol after
 * them.
 */
using System.Net;

namespace DRARORO.iLO.Common
{
    /// <summary>
    /// Sets the security protocols used to communicate with the target iLO and restores the previous ones.
    /// </summary>
    internal class SecurityProtocolManager
    {
        SecurityProtocolType previousSecurityProtocol;
        SecurityProtocolType communicationSecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        internal SecurityProtocolManager()
        {
            // Captured at construction, so the instance must be created before any change; created
            // later, Reset would restore the already changed value.
            previousSecurityProtocol = ServicePointManager.SecurityProtocol;
        }

        internal void SetSecurityProctocol()
        {
            if (ServicePointManager.SecurityProtocol != communicationSecurityProtocol)
            {
                ServicePointManager.SecurityProtocol = communicationSecurityProtocol;
            }
        }

        internal void ResetSecurityProtocol()
        {
            if (ServicePointManager.SecurityProtocol != previousSecurityProtocol)
            {
                ServicePointManager.SecurityProtocol = previousSecurityProtocol;
            }
        }
     }
}
