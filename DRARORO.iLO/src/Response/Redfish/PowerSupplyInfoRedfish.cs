/*
 * Power supply inventory: PowerSupplyInfo pairs one PowerSupplySummary with an array of Supply
 * records, and each Supply may reference an iPDU record. Most values, including power, capacity
 * and bay number, are strings, so numeric use needs parsing. Mismatched, HotPlugCapable and
 * iPDUCapable are flags with public setters. These setters store "Yes" for "true" and "No" for
 * "false" and ignore other input.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class PowerSupplyInfo : ReturnStatus
    {
        /// <summary>
        /// A single summary object, null until assigned.
        /// </summary>
        public PowerSupplySummary PowerSupplySummary { get; internal set; }
        public Supply[] PowerSupplies { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }

    public class PowerSupplySummary
    {
        public string HighEfficiencyMode { get; internal set; }
        public string PowerManagementControllerFirmwareVersion { get; internal set; }
        public string PowerSystemRedundancy { get; internal set; }
        public string PresentPowerReading { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }

    /// <summary>
    /// One installed supply. Status and iPDU are nested objects and the rest are flat values.
    /// </summary>
    public class Supply
    {
        public string Name { get; internal set; }
        public string Model { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string SparePartNumber { get; internal set; }
        public string PartNumber { get; internal set; }
        public string PowerSupplyType { get; internal set; }
        public string Capacity { get; internal set; }
        public string FirmwareVersion { get; internal set; }
        public string AveragePower { get; internal set; }
        public string LineInputVoltage { get; internal set; }
        public string LineInputVoltageType { get; internal set; }
        /// <summary>
        /// Held as a string, so under ordinal string comparison "10" sorts before "2".
        /// </summary>
        public string BayNumber { get; internal set; }
        private string m_Mismatched;
        /// <summary>
        /// Public setter. Input other than "true" or "false" leaves m_Mismatched unchanged; for
        /// example, null input keeps a null field null.
        /// </summary>
        public string Mismatched
        {
            get { return m_Mismatched; }
            set
            {
                switch (value)
                {
                    case "true":
                        m_Mismatched = "Yes";
                        break;
                    case "false":
                        m_Mismatched = "No";
                        break;
                }
                value = m_Mismatched;
            }
        }
        private string m_HotPlugCapable;
        /// <summary>
        /// Same mapping as Mismatched; for example, "false" stores "No".
        /// </summary>
        public string HotPlugCapable
        {
            get { return m_HotPlugCapable; }
            set
            {
                switch (value)
                {
                    case "true":
                        m_HotPlugCapable = "Yes";
                        break;
                    case "false":
                        m_HotPlugCapable = "No";
                        break;
                }
                value = m_HotPlugCapable;
            }
        }
        public string MaxPowerOutputWatts { get; internal set; }
        public Status Status { get; internal set; }
        public string PowerSupplyStatus { get; internal set; }
        private string m_iPDUCapable;
        /// <summary>
        /// Same conversion. iPDUCapable and the iPDU property below are set separately, so this can
        /// read "Yes" while iPDU is null.
        /// </summary>
        public string iPDUCapable
        {
            get { return m_iPDUCapable; }
            set
            {
                switch (value)
                {
                    case "true":
                        m_iPDUCapable = "Yes";
                        break;
                    case "false":
                        m_iPDUCapable = "No";
                        break;
                }
                value = m_iPDUCapable;
            }
        }
        public iPDU iPDU { get; internal set; }
        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }

    /// <summary>
    /// Identity and status strings for one iPDU, attached to a Supply through its iPDU property.
    /// </summary>
    public class iPDU
    {
        public string IPAddress { get; internal set; }
        public string Id { get; internal set; }
        public string MacAddress { get; internal set; }
        public string Model { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string iPDUStatus { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }
        #endregion
    }
}
