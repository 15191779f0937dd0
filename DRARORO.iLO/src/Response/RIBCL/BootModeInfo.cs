/*
 * Holds the boot modes a RIBCL response reports: the supported modes as an array, plus current and
 * pending mode strings. The SupportedBootMode setter rewrites array entries in place, so the
 * caller's array is changed as well as stored.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class BootModeInfo : ReturnStatus
    {
        private string[] m_SupportedBootMode;
        public string[] SupportedBootMode
        {
            get
            {
                return this.m_SupportedBootMode;
            }
            set
            {
                // value[0] is read with no check, so assigning null or an empty array throws.
                // "LEGACY" becomes "LegacyBios", "UEFI" stays as it is, and other text is kept;
                // for example {"LEGACY","UEFI"} is stored as {"LegacyBios","UEFI"}.
                switch (value[0])
                {
                    case "LEGACY":
                        value[0] = "LegacyBios";
                        break;
                    case "UEFI":
                        value[0] = "UEFI";
                        break;
                }

                // Only the first two entries are mapped, so a third entry would be stored
                // unchanged.
                if (value.Length > 1)
                {
                    switch (value[1])
                    {
                        case "LEGACY":
                            value[1] = "LegacyBios";
                            break;
                        case "UEFI":
                            value[1] = "UEFI";
                            break;
                    }
                }
                this.m_SupportedBootMode = value;
            }
        }
        public string CurrentBootMode { get; internal set; }
        public string PendingBootMode { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
