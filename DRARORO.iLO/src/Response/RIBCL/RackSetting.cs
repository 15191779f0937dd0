/*
 * Rack and enclosure placement result: rack name, enclosure name, serial, type and UUID, and bay
 * number, all strings filled only inside the assembly.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class RackSetting : ReturnStatus
    {
        public string RackName { get; internal set; }

        public string EnclosureName { get; internal set; }

        public string EnclosureSN { get; internal set; }

        public string EnclosureType { get; internal set; }

        public string EnclosureUUID { get; internal set; }

        public string BayNumber { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
