namespace DRARORO.iLO.Response.Redfish
{
    /// <summary>
    /// Contains Smart Storage battery info.
    /// </summary>
    public class SmartStorageBatteryInfo : ReturnStatus
    {
        /// <summary>
        /// Collection of Smart Storage Batteries.
        /// </summary>
        public SmartStorageBattery[] SmartStorageBattery { get; internal set; }

        /// <summary>
        /// Returns the type name, not the battery list.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
