/*
 * Redfish temperature sensor. It inherits name, location, state, current reading, sensor number
 * and the upper critical and fatal thresholds from RIBCL.Temperature, and adds lower and
 * non-critical thresholds, minimum and maximum, position fields and a Status.
 */
using DRARORO.iLO.Response.REST;

namespace DRARORO.iLO.Response.Redfish
{
    public class Temperature : RIBCL.Temperature
    {
        public int? UpperThresholdNonCritical { get; internal set; }
        public int? LowerThresholdCritical { get; internal set; }
        public int? LowerThresholdFatal { get; internal set; }
        public int? LowerThresholdNonCritical { get; internal set; }
        public int? MaximumValue { get; internal set; }
        public int? MinimumValue { get; internal set; }
        public int? LocationXmm { get; internal set; }
        public int? LocationYmm { get; internal set; }
        public int? LocationZmm { get; internal set; }
        /// <summary>
        /// Status is the REST type imported above and is separate from the inherited State string.
        /// </summary>
        public Status Status { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
