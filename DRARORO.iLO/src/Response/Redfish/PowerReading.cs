/*
 * Response type keeping present, average, maximum and minimum power as strings behind internal
 * setters; ToString returns the type name, not the readings.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class PowerReading : ReturnStatus
    {
        public string PresentPower { get; internal set; }
        public string AveragePower { get; internal set; }
        public string MaximumPower { get; internal set; }
        public string MinimumPower { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }
}
