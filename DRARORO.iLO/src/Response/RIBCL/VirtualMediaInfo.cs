/*
 * Virtual media results come in two shapes: VirtualMediaStatus lists several VirtualMediaDetail
 * records, while VirtualMediaInfo carries the same six fields directly for a single result. Device
 * is an array in both, so one record can name more than one device.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class VirtualMediaStatus : ReturnStatus
    {
        public VirtualMediaDetail[] VirtualMediaInformation { get; internal set; }
    }

    [Serializable]
    public class VirtualMediaDetail
    {
        public string[] Device { get; internal set; }

        public string ImageInserted { get; internal set; }

        public string ImageURL { get; internal set; }

        public string VMApplet { get; internal set; }

        public string VMBootOption { get; internal set; }

        public string VMWriteProtect { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class VirtualMediaInfo : ReturnStatus
    {
        /// <summary>
        /// Same fields and types as VirtualMediaDetail, but on a ReturnStatus-derived type, so a
        /// change to one shape is not carried to the other.
        /// </summary>
        public string[] Device { get; internal set; }

        public string ImageInserted { get; internal set; }

        public string ImageURL { get; internal set; }

        public string VMApplet { get; internal set; }

        public string VMBootOption { get; internal set; }

        public string VMWriteProtect { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
