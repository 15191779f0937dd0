/*
 * Holds the supported, current and pending boot modes and normalises their spellings as they are
 * set, so "Legacy" comes out as "LegacyBios" and "Uefi" as "UEFI". The supported list is rewritten
 * inside the array it receives. The current and pending modes are stored in private fields only
 * when they match a known spelling.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class BootModeInfo : ReturnStatus
    {
        private string[] m_SupportedBootMode;
        private string m_PendingBootMode;
        private string m_CurrentBootMode;

        [JsonProperty]
        public string[] SupportedBootMode
        {
            get { return this.m_SupportedBootMode; }
            internal set
            {
                // Requires an array with at least one element. A null or empty array throws here.
                // Only indexes 0 and 1 are rewritten, and the change is made in the array that was
                // passed in.
                switch (value[0])
                {
                    // For example, ["Legacy","UEFI"] becomes ["LegacyBios","UEFI"]. The "UEFI"
                    // case writes the same text back.
                    case "Legacy": { value[0] = "LegacyBios"; break; }
                    case "UEFI": { value[0] = "UEFI"; break; }
                }
                // Guards the second slot, so a one-element array such as ["UEFI"] is stored
                // without reading past its end.
                if (value.Length > 1)
                {
                    switch (value[1])
                    {
                        case "Legacy": { value[1] = "LegacyBios"; break; }
                        case "UEFI": { value[1] = "UEFI"; break; }
                    }
                }
                this.m_SupportedBootMode = value;
            }
        }

        [JsonProperty]
        public string CurrentBootMode
        {
            get { return this.m_CurrentBootMode; }
            internal set
            {
                // Only "LegacyBios", "UEFI" and "Uefi" are matched. Any other string, including
                // "Legacy", leaves the earlier value in place, which is null on a new object.
                switch (value)
                {
                    case "LegacyBios": { this.m_CurrentBootMode = "LegacyBios"; break; }
                    case "UEFI": { this.m_CurrentBootMode = "UEFI"; break; }
                    case "Uefi": { this.m_CurrentBootMode = "UEFI"; break; }
                }
                value = this.m_CurrentBootMode;
            }
        }

        [JsonProperty]
        public string PendingBootMode
        {
            get { return this.m_PendingBootMode; }
            internal set
            {
                // Accepts the same three spellings as CurrentBootMode, so a pending "Uefi" reads
                // back "UEFI".
                switch (value)
                {
                    case "LegacyBios": { this.m_PendingBootMode = "LegacyBios"; break; }
                    case "UEFI": { this.m_PendingBootMode = "UEFI"; break; }
                    case "Uefi": { this.m_PendingBootMode = "UEFI"; break; }
                }
                value = this.m_PendingBootMode;
            }
        }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
