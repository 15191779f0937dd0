/*
 * Holds the AHS enable flags, the temporary-hold flag and the file start and end values as plain
 * strings with no conversion. ToString returns only the full type name.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class AHSStatus : ReturnStatus
    {
        public string AHSEnabled { get; internal set; }
        public string AHSHardwareEnabled { get; internal set; }
        public string AHSSoftwareEnabled { get; internal set; }
        public string AHSTemporaryHoldEnabled { get; internal set; }
        public string AHSFileStart { get; internal set; }
        public string AHSFileEnd { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
