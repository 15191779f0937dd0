/*
 * Names the protocols a connection can use; None is unset.
 */
using System.Management.Automation;

namespace DRARORO.iLO.Communication
{
    public enum CommunicationProtocolType
    {
        None = 0,
        RIBCL,
        Redfish
    };
}
