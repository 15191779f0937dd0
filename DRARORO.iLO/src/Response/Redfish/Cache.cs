/*
 * Describes one cache as plain properties that only this assembly can set: strings and string
 * arrays, plus size and speed as nullable integers left null until assigned.
 */
namespace DRARORO.iLO.Response.Redfish
{
    public class Cache
    {
        public string Name { get; internal set; }

        public string Location { get; internal set; }

        public int? InstalledSizeKB { get; internal set; }

        public string Associativity { get; internal set; }

        public int? CacheSpeedns { get; internal set; }

        public string[] CurrentSRAMType { get; internal set; }

        public string EccType { get; internal set; }

        public string Policy { get; internal set; }

        public string IsSocketed { get; internal set; }

        public string[] SupportedSRAMType { get; internal set; }

        public string SystemCacheType { get; internal set; }

        /// <summary>
        /// Returns the full type name only, never the property values.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
