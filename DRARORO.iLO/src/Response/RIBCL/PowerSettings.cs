/*
 * Power-related result types, each adding one to four string values to ReturnStatus: cap, on-time
 * in minutes, present, average, maximum and minimum readings, regulator mode, power state and
 * restore settings. Because all values are strings, code that compares or sums them must parse
 * them first, for example "120" to 120. ToString returns the full type name.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class PowerCapInfo : ReturnStatus
    {
        public string PowerCap { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class PowerOnTime : ReturnStatus
    {
        public string PowerOnMinutes { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class PowerReading : ReturnStatus
    {
        public string PresentPower { get; internal set; }

        public string AveragePower { get; internal set; }

        public string MaximumPower { get; internal set; }

        public string MinimumPower { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class PowerRegulatorSetting : ReturnStatus
    {
        public string Mode { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class ServerPowerInfo : ReturnStatus
    {
        public string Power { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class ServerPowerRestoreSetting : ReturnStatus
    {
        public string AutoPower { get; internal set; }

        /// <summary>
        /// The delay is kept as text alongside AutoPower, and neither value is validated by this
        /// type.
        /// </summary>
        public string PowerOnDelay { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
