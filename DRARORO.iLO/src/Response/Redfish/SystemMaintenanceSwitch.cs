/*
 * Holds twelve maintenance switch positions as strings; the first and fifth have descriptive names
 * and the others are numbered Switch2 to Switch12.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class SystemMaintenanceSwitch : ReturnStatus
    {
        /// <summary>
        /// Values are kept as the reply gives them; no on or off parsing happens here.
        /// </summary>
        public string OverrideiLOSecuritySwitch { get; internal set; }
        public string Switch2 { get; internal set; }
        public string Switch3 { get; internal set; }
        public string Switch4 { get; internal set; }
        public string BIOSPasswordDisableSwitch { get; internal set; }
        public string Switch6 { get; internal set; }
        public string Switch7 { get; internal set; }
        public string Switch8 { get; internal set; }
        public string Switch9 { get; internal set; }
        public string Switch10 { get; internal set; }
        public string Switch11 { get; internal set; }
        public string Switch12 { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
