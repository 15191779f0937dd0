/*
 * Holds the Kerberos settings from a RIBCL response, with the enabled flag and KDC port kept as
 * raw strings, on top of ReturnStatus.
 */
namespace DRARORO.iLO.Response.RIBCL
{
    public class KerberosConfig : ReturnStatus
    {
        public string KerberosEnabled { get; internal set; }

        public string Realm { get; internal set; }

        public string KDCAddress { get; internal set; }

        public string KDCPort { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
