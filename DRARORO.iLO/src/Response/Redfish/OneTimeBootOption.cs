/*
 * Holds one-time boot override settings. The public BootSourceOverrideTarget setter rewrites
 * several known spellings into a fixed form before storing them. The other properties are kept
 * exactly as received.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class OneTimeBootOption : ReturnStatus
    {
        /// <summary>
        /// Backing field that holds the rewritten target value, not the raw input.
        /// </summary>
        private string m_BootSourceOverrideTarget;

        public string BootSourceOverrideEnable { get; internal set; }

        public string BootSourceOverrideMode { get; internal set; }
        
        /// <summary>
        /// Reading this back returns the rewritten form. For example, setting "Pxe" and then
        /// getting it yields "PXE", so comparisons should use the stored spellings.
        /// </summary>
        public string BootSourceOverrideTarget
        {
            get
            {
                return m_BootSourceOverrideTarget;
            }
            set
            {
                // The match is exact and case-sensitive: "Cd" becomes "CD", but "cd" does not
                // match any case and is stored unchanged.
                switch (value)
                {
                    case "Pxe":
                        m_BootSourceOverrideTarget = "PXE";
                        break;
                    case "Cd":
                        m_BootSourceOverrideTarget = "CD";
                        break;
                    case "Usb":
                        m_BootSourceOverrideTarget = "USB";
                        break;
                    case "Hdd":
                        m_BootSourceOverrideTarget = "HDD";
                        break;
                    case "BiosSetup":
                        m_BootSourceOverrideTarget = "BIOSSetup";
                        break;
                    case "UefiShell":
                        m_BootSourceOverrideTarget = "UEFIShell";
                        break;
                    case "UefiTarget":
                        m_BootSourceOverrideTarget = "UEFITarget";
                        break;
                    case "UefiHttp":
                        m_BootSourceOverrideTarget = "UEFIHTTP";
                        break;
                    // This is the one case that changes the word itself, not just its casing.
                    // "Utilities" is stored as "IntelligentProvisioning".
                    case "Utilities":
                        m_BootSourceOverrideTarget = "IntelligentProvisioning";
                        break;
                    // Any other value is stored as given, including null, because a switch on a
                    // null string falls to default.
                    default:
                        m_BootSourceOverrideTarget = value;
                        break;
                }
            }
        }



        /// <summary>
        /// Stored as received, not rewritten. Entries such as "Pxe" here may differ from the
        /// rewritten BootSourceOverrideTarget value "PXE".
        /// </summary>
        public string[] BootSourceOverrideTargetSupportedValues { get; internal set; }

        public string UEFITargetBootSourceOverride { get; internal set; }

        public string[] UEFITargetBootSourceOverrideSupportedValues { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
