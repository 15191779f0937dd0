/*
 * Carries the three AHS flags from a RIBCL response as raw strings, on top of its ReturnStatus
 * base; ToString gives only the type name.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class AHSStatus : ReturnStatus
    {
        public string AHSEnabled { get; internal set; }

        public string AHSHardwareEnabled { get; internal set; }

        public string AHSTemporaryHoldEnabled { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
