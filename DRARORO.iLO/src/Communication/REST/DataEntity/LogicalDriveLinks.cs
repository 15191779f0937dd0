/*
 * Holds a logical drive's links to its active spare, data, standby spare and transient data
 * drives, and to itself.
 */
namespace DRARORO.iLO.Communication.REST.DataEntity
{
        public class LogicalDriveLinks
        {
            public Link ActiveSpareDrives { get; set; }
            public Link DataDrives { get; set; }
            public Link StandbySpareDrives { get; set; }
            public Link TransientDataDrives { get; set; }
            public Link Self { get; set; }
        }
}
