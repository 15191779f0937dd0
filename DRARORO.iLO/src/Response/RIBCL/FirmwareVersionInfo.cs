/*
 * Holds the management processor's firmware date, version and manager type from a RIBCL response.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class FirmwareVersionInfo : ReturnStatus
    {
        public string FirmwareDate { get; internal set; }

        public decimal FirmwareVersion { get; internal set; }

        private string m_ManagerType;
        public string ManagerType
        {
            get
            {
                return this.m_ManagerType;
            }
            set
            {
                // The setter inserts a space into the two known short forms: "iLO3" becomes "iLO
                // 3" and "iLO4" becomes "iLO 4"; any other value, null included, is stored
                // unchanged.
                switch (value)
                {
                    case "iLO3":
                        this.m_ManagerType = "iLO 3";
                        break;
                    case "iLO4":
                        this.m_ManagerType = "iLO 4";
                        break;
                    default:
                        this.m_ManagerType = value;
                        break;
                }
            }
        }
    }
}
