/*
 * Carries the SNMPv3 engine ID string from a RIBCL response, on top of its ReturnStatus base.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    [Serializable]
    public class SNMPv3Setting : ReturnStatus
    {
        public string SNMPv3EngineID { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
