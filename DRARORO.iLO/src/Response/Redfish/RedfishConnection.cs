/*
 * A Connection fixed to the Redfish protocol at construction, carrying an assembly-internal RIS
 * session.
 */
namespace DRARORO.iLO.Response.Redfish
{
    public class RedfishConnection : Connection
	{
        internal DRARORO.Data.iLOConnector.RIS.DataEntity.RISSession Session { get; set; }

        public RedfishConnection()
        {
            this.ConnectionType = Communication.CommunicationProtocolType.Redfish;
        }
	}
}
