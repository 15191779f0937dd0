/*
 * Carries the reboot-after-shutdown setting from a RIBCL response as a raw string, on top of
 * ReturnStatus.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class CriticalTemperatureAction : ReturnStatus
    {
        public string RebootAfterShutdown { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
