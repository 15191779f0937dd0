/*
 * Models a host data result: HostDataInfo wraps an array of SMBIOS records, each with a B64Data
 * string, an array of Field entries and an integer Type. The Redfish record adds nothing to its
 * RIBCL base beyond an identical ToString.
 */
using DRARORO.iLO.Response;
using System;

namespace DRARORO.iLO.Response.Redfish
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

    public class SMBIOSRecord : DRARORO.iLO.Response.RIBCL.SMBIOSRecord
    {
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}

namespace DRARORO.iLO.Response.RIBCL
{
    public class SMBIOSRecord
    {
        public string B64Data { get; internal set; }

        public Field[] Field { get; internal set; }

        /// <summary>
        /// A plain int, so a record whose type was never set reads 0.
        /// </summary>
        public int Type { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
