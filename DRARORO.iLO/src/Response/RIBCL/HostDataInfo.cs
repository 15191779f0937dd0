/*
 * Holds the SMBIOS records from a RIBCL host data response as an array, on top of ReturnStatus.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class HostDataInfo : ReturnStatus
    {
        public SMBIOSRecord[] SMBIOSRecord { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
