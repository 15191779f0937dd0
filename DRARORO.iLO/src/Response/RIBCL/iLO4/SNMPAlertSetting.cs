/*
 * Holds the SNMP alert settings from a RIBCL response, with every flag, the trap source identifier
 * and the web agent address kept as raw strings, on top of ReturnStatus.
 */
namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    public class SNMPAlertSetting : ReturnStatus
    {
        public string TrapSourceIdentifier { get; internal set; }

        public string AlertEnabled { get; internal set; }

        public string ColdStartTrapBroadcast { get; internal set; }

        public string SNMPv1Trap { get; internal set; }

        public string WebAgentIPAddress { get; internal set; }

        public string OSTrap { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
