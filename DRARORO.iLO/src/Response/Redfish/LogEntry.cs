/*
 * Holds one log record as flat values. Numeric identifiers and counts are uint, timestamps such as
 * Created and Updated are unparsed strings, and Categories is a string array. Setters are
 * internal, and ToString yields the type's full name rather than the message.
 */
namespace DRARORO.iLO.Response.Redfish
{
    public class LogEntry
    {
        public string EntryType { get; internal set; }
        /// <summary>
        /// A uint cannot hold a negative number, and an unset value reads as 0.
        /// </summary>
        public uint EventNumber { get; internal set; }
        public string OemRecordFormat { get; internal set; }
        public string LearnMoreLink { get; internal set; }
        public string RecommendedAction { get; internal set; }
        public string Repaired { get; internal set; }
        public string Destination { get; internal set; }
        public uint Count { get; internal set; }
        public string Created { get; internal set; }
        public uint EventCode { get; internal set; }
        public uint Class { get; internal set; }
        public string Message { get; internal set; }
        public string Severity { get; internal set; }
        public string Updated { get; internal set; }
        public string SubmitStatus { get; internal set; }
        public string Id { get; internal set; }
        public string Name { get; internal set; }
        public string[] Categories { get; internal set; }
        public string Identifier { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }
}
