/*
 * Holds the embedded media state from a RIBCL response: an SDCard whose only value is its state
 * string.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    [Serializable]
    public class EmbeddedMedia : ReturnStatus
    {
        public SDCard SDCard { get; internal set; }
    }

    public class SDCard
    {
        public string State { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
