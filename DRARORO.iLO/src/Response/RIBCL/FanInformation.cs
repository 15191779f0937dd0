/*
 * Holds the fans a RIBCL response lists as an array of Fan, on top of ReturnStatus.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class FanInformation : ReturnStatus
    {
        public Fan[] Fans { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
