/*
 * Virtual media replies in two shapes: VirtualMediaInfo describes one device and derives from
 * ReturnStatus, while VirtualMediaStatus wraps an array of VirtualMediaDetail. The info and detail
 * classes declare the same seven fields separately, so a field added to one is absent from the
 * other unless it is added there too.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class VirtualMediaInfo : ReturnStatus
    {
        public string ConnectedVia { get; internal set; }
        /// <summary>
        /// Device is a string array; every other field is a single string, including the inserted
        /// and write-protect flags.
        /// </summary>
        public string[] Device { get; internal set; }
        public string ImageInserted { get; internal set; }
        public string ImageName { get; internal set; }
        public string ImageURL { get; internal set; }
        public string VMWriteProtect { get; internal set; }
        public string VMBootOption { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class VirtualMediaStatus : ReturnStatus
    {
        public VirtualMediaDetail[] VirtualMediaInformation { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class VirtualMediaDetail
	{
        /// <summary>
        /// VirtualMediaDetail does not derive from ReturnStatus; whatever that base carries sits
        /// only on the wrapping VirtualMediaStatus.
        /// </summary>
        public string ConnectedVia { get; internal set; }
        public string[] Device { get; internal set; }
        public string ImageInserted { get; internal set; }
        public string ImageName { get; internal set; }
        public string ImageURL { get; internal set; }
        public string VMWriteProtect { get; internal set; }
        public string VMBootOption { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
