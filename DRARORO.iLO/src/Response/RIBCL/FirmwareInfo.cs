/*
 * Holds a RIBCL response's firmware list: an array of FirmwareInformation, each with an index,
 * name, version and family. Index is a plain Int32, so an entry filled without one reads as 0.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class FirmwareInfo : ReturnStatus
    {
        public FirmwareInformation[] FirmwareInformation { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    [Serializable]
    public class FirmwareInformation
    {
        public Int32 Index { get; internal set; }

        public string FirmwareName { get; internal set; }

        public string FirmwareVersion { get; internal set; }

        public string FirmwareFamily { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
