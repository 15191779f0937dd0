/*
 * A Connection whose constructor marks each new instance as the RIBCL protocol type.
 */
using DRARORO.iLO.Communication;

namespace DRARORO.iLO.Response.RIBCL
{
    public class RIBCLConnection: Connection
    {
        public RIBCLConnection()
        {
            ConnectionType = CommunicationProtocolType.RIBCL;
        }
    }
}
