/*
 * Maps thermal readings into arrays of fans and temperature sensors. Both share the same threshold
 * fields, each nullable so an absent threshold reads as null. Both also carry an Oem block whose
 * hot-plug and redundancy flags are turned into Yes or No on assignment. The readings themselves
 * are non-nullable ints, so a missing reading reads as 0.
 */
using System;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish Thermal entity/factory action data from the ilo based on
    /// URL - https://localhost/redfish/v1/Chassis/Enclosure/Thermal
    /// </summary>
    public class Thermal
    {
        public Fan[] Fans { get; set; }
        
        /// <summary>
        /// The JSON array is named Temperatures but is exposed here as the singular Temperature.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Temperatures")]
        public Temperature[] Temperature { get; set; }
    }

    public class Fan
    {
        public string Name { get; set; }
        public String CorrelatableID { get; set; }
        public int? LowerThresholdCritical { get; set; }
        public int? LowerThresholdFatal { get; set; }
        public int? LowerThresholdNonCritical { get; set; }
        public int? MaximumValue { get; set; }
        public int? MinimumValue { get; set; }
        public string PhysicalContext { get; set; }
        public int? UpperThresholdCritical { get; set; }
        public int? UpperThresholdFatal { get; set; }
        public int? UpperThresholdNonCritical { get; set; }
        public ThermalEntityOem Oem { get; set; }
        /// <summary>
        /// Reading is paired with ReadingUnits, so its scale depends on that unit string rather
        /// than being fixed.
        /// </summary>
        public int Reading { get; set; }
        public string ReadingUnits { get; set; }
        public Status Status { get; set; }
    }

    /// <summary>
    /// Shared by fans and temperature sensors for their Draroro-specific details.
    /// </summary>
    public class ThermalEntityOem
    {
        public DraroroThermalEntity Draroro { get; set; }
    }

    public class DraroroThermalEntity
    {
        private string m_HotPluggable;
        private string m_Redundant;

        public string HotPluggable
        {
            get
            {
                return m_HotPluggable;
            }
            set
            {
                // "true" becomes "Yes" and "false" becomes "No"; any other input leaves the
                // previous value, which is null on a new object.
                switch (value)
                {
                    case "true":
                        m_HotPluggable = "Yes";
                        break;
                    case "false":
                        m_HotPluggable = "No";
                        break;
                }
                value = m_HotPluggable;
            }
        }
        public string Location { get; set; }
        public string Redundant
        {
            get
            {
                return m_Redundant;
            }
            set
            {
                // Same mapping as HotPluggable, kept in its own backing field.
                switch (value)
                {
                    case "true":
                        m_Redundant = "Yes";
                        break;
                    case "false":
                        m_Redundant = "No";
                        break;
                }
                value = m_Redundant;
            }
        }
        /// <summary>
        /// Coordinates are nullable and read as null when absent.
        /// </summary>
        public int? LocationXmm { get; set; }
        public int? LocationYmm { get; set; }
        public int? LocationZmm { get; set; }
    }

    public class Temperature
    {
        public string Name { get; set; }
        public String CorrelatableID { get; set; }
        public int? LowerThresholdCritical { get; set; }
        public int? LowerThresholdFatal { get; set; }
        public int? LowerThresholdNonCritical { get; set; }
        public int? MaximumValue { get; set; }
        public int? MinimumValue { get; set; }
        public string PhysicalContext { get; set; }
        public int? UpperThresholdCritical { get; set; }
        public int? UpperThresholdFatal { get; set; }
        public int? UpperThresholdNonCritical { get; set; }
        public ThermalEntityOem Oem { get; set; }
        /// <summary>
        /// Unlike Fan, a temperature stores a fixed Celsius reading plus a sensor number, and both
        /// default to 0 if absent.
        /// </summary>
        public int ReadingCelsius { get; set; }
        public int SensorNumber { get; set; }
        public Status Status { get; set; }
    }
}
