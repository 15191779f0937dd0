/*
 * Holds a RIBCL response's rack location data: platform, discovery data, rack ID and description,
 * the server's U position, height, offset and bay, and enclosure identifiers. Position values are
 * nullable Int32, so absent ones stay null.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    [Serializable]
    public class Spatial : ReturnStatus
    {
        public string Platform { get; internal set; }

        public string DiscoveryRack { get; internal set; }

        public string DiscoveryData { get; internal set; }

        public Int32? TagVersion { get; internal set; }

        public string RackID { get; internal set; }

        public string RackIDPN { get; internal set; }

        public string RackCUUID { get; internal set; }

        public string RackDescription { get; internal set; }

        public Int32? RackUHeight { get; internal set; }

        public Int32? UPosition { get; internal set; }

        public string ULocation { get; internal set; }

        public string CUUID { get; internal set; }

        /// <summary>
        /// UHeight is a non-nullable decimal, unlike the other position values, so a response
        /// without it reads 0, and fractional heights are kept.
        /// </summary>
        public decimal UHeight { get; internal set; }

        public Int32? UOffset { get; internal set; }

        public Int32? Bay { get; internal set; }

        public Int32? DeviceUPosition { get; internal set; }

        public string EnclosureCUUID { get; internal set; }

        public string EnclosureSN { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
