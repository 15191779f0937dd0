/*
 * Holds the iLO 3 health summary from a RIBCL response as four status strings, for drives, fans,
 * temperature and VRM, on top of ReturnStatus.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL.iLO3
{
    [Serializable]
    public class HealthSummary : ReturnStatus
    {
        public string DriveStatus { get; internal set; }

        public string FanStatus { get; internal set; }

        public string TemperatureStatus { get; internal set; }

        public string VRMStatus { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
