/*
 * Holds an array controller's links, each a Link to a related drive or enclosure collection or to
 * the controller itself.
 */
namespace DRARORO.iLO.Communication.REST.DataEntity
{
        public class ArrayControllerLinks
        {
            public Link LogicalDrives { get; set; }
            public Link StorageEnclosures { get; set; }
            public Link PhysicalDrives { get; set; }
            public Link UnconfiguredDrives { get; set; }
            public Link Self { get; set; }
        }
}
