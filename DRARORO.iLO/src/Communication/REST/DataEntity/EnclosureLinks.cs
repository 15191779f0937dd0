/*
 * Holds an enclosure's links to its drives and to itself.
 */
namespace DRARORO.iLO.Communication.REST.DataEntity
{
        public class EnclosureLinks
        {
            public Link Drives { get; set; }
            public Link Self { get; set; }
    }
}
