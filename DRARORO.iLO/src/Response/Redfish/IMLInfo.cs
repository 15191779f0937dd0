/*
 * Response type holding IML entries as LogEntry records together with a description and a name;
 * ToString reports the type's full name rather than the contents.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class IMLInfo : ReturnStatus
    {
        public LogEntry[] IMLLog { get; internal set; }
        public string Description { get; internal set; }
        public string Name { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }
}
