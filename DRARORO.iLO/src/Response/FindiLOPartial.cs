/*
 * Serializable record of a target's address and identifying fields; only IP and Hostname can be
 * set outside the assembly.
 */
using System;

namespace DRARORO.iLO.Response
{
    [Serializable]
    public class FindiLOPartial
    {
        public string IP { get; set; }
        public string Hostname { get; set; }
        public string SPN { get; internal set; }
        public Double FWRI { get; internal set; }
        public string PN { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string cUUID { get; internal set; }
    }
}
