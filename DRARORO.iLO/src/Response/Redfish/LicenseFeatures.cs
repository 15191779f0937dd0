/*
 * Holds a set of license feature flags, each stored as "Yes" or "No". Every setter turns the exact
 * lowercase string "true" into "Yes" and "false" into "No", writing the result to its own private
 * field. Any other input, including null, "True" or "Yes" itself, leaves that field as it was.
 * [JsonProperty] on each property lets Json.NET write through the internal setters during
 * deserialization. A getter returns null for any flag that was never given a recognised value.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class LicenseFeatures
    {
        /// <summary>
        /// "true" becomes "Yes" and "false" becomes "No"; a null or unmatched value skips both
        /// cases, so m_RC keeps its earlier content.
        /// </summary>
        [JsonProperty]
        public string RC
        {
            get { return m_RC; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_RC = "Yes";
                        break;
                    case "false":
                        m_RC = "No";
                        break;
                    default:
                        break;
                }
                value = m_RC;
            }
        }

        /// <summary>
        /// Same translation as RC; for example, assigning "false" makes the getter return "No"
        /// until another recognised string arrives.
        /// </summary>
        [JsonProperty]
        public string VM
        {
            get { return m_VM; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_VM = "Yes";
                        break;
                    case "false":
                        m_VM = "No";
                        break;
                    default:
                        break;
                }
                value = m_VM;
            }
        }

        /// <summary>
        /// Matching is case-sensitive: "true" yields "Yes", while "TRUE" lands in the empty default
        /// branch and changes nothing.
        /// </summary>
        [JsonProperty]
        public string VMScript
        {
            get { return m_VMScript; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_VMScript = "Yes";
                        break;
                    case "false":
                        m_VMScript = "No";
                        break;
                    default:
                        break;
                }
                value = m_VMScript;
            }
        }

        /// <summary>
        /// A later recognised value overwrites an earlier one: assigning "true" and then "false"
        /// leaves "No" in m_DirectoryAuth.
        /// </summary>
        [JsonProperty]
        public string DirectoryAuth
        {
            get { return m_DirectoryAuth; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_DirectoryAuth = "Yes";
                        break;
                    case "false":
                        m_DirectoryAuth = "No";
                        break;
                    default:
                        break;
                }
                value = m_DirectoryAuth;
            }
        }

        /// <summary>
        /// m_PowerReg stays null until this setter receives exactly "true" or "false".
        /// </summary>
        [JsonProperty]
        public string PowerReg
        {
            get { return m_PowerReg; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_PowerReg = "Yes";
                        break;
                    case "false":
                        m_PowerReg = "No";
                        break;
                    default:
                        break;
                }
                value = m_PowerReg;
            }
        }

        /// <summary>
        /// Translated like the other flags; an empty string matches neither case, so m_SmartCard is
        /// left unchanged.
        /// </summary>
        [JsonProperty]
        public string SmartCard
        {
            get { return m_SmartCard; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_SmartCard = "Yes";
                        break;
                    case "false":
                        m_SmartCard = "No";
                        break;
                    default:
                        break;
                }
                value = m_SmartCard;
            }
        }

        /// <summary>
        /// Same "true"/"false" to "Yes"/"No" mapping, stored in m_KD; other strings are dropped by
        /// the default branch.
        /// </summary>
        [JsonProperty]
        public string KD
        {
            get { return m_KD; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_KD = "Yes";
                        break;
                    case "false":
                        m_KD = "No";
                        break;
                    default:
                        break;
                }
                value = m_KD;
            }
        }

        /// <summary>
        /// "true" stores "Yes" in m_Scrncap; a value already in "Yes" form is not one of the cases
        /// and is ignored.
        /// </summary>
        [JsonProperty]
        public string Scrncap
        {
            get { return m_Scrncap; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_Scrncap = "Yes";
                        break;
                    case "false":
                        m_Scrncap = "No";
                        break;
                    default:
                        break;
                }
                value = m_Scrncap;
            }
        }

        /// <summary>
        /// Maps into m_MURC; each flag has its own backing field, so setting one never changes
        /// another.
        /// </summary>
        [JsonProperty]
        public string MURC
        {
            get { return m_MURC; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_MURC = "Yes";
                        break;
                    case "false":
                        m_MURC = "No";
                        break;
                    default:
                        break;
                }
                value = m_MURC;
            }
        }

        /// <summary>
        /// "false" stores "No" in m_TextCons; null input hits the default branch, so the getter
        /// keeps returning the prior value.
        /// </summary>
        [JsonProperty]
        public string TextCons
        {
            get { return m_TextCons; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_TextCons = "Yes";
                        break;
                    case "false":
                        m_TextCons = "No";
                        break;
                    default:
                        break;
                }
                value = m_TextCons;
            }
        }

        /// <summary>
        /// Same mapping into m_RemoteSyslog; the getter returns null until "true" or "false" has
        /// been assigned.
        /// </summary>
        [JsonProperty]
        public string RemoteSyslog
        {
            get { return m_RemoteSyslog; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_RemoteSyslog = "Yes";
                        break;
                    case "false":
                        m_RemoteSyslog = "No";
                        break;
                    default:
                        break;
                }
                value = m_RemoteSyslog;
            }
        }

        /// <summary>
        /// Converts "true" to "Yes" and "false" to "No" for m_EmailAlert; "1" or "0" are not
        /// recognised and leave the field untouched.
        /// </summary>
        [JsonProperty]
        public string EmailAlert
        {
            get { return m_EmailAlert; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_EmailAlert = "Yes";
                        break;
                    case "false":
                        m_EmailAlert = "No";
                        break;
                    default:
                        break;
                }
                value = m_EmailAlert;
            }
        }

        /// <summary>
        /// Same two-case switch for m_VSPLogging; a repeated "true" simply rewrites "Yes".
        /// </summary>
        [JsonProperty]
        public string VSPLogging
        {
            get { return m_VSPLogging; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_VSPLogging = "Yes";
                        break;
                    case "false":
                        m_VSPLogging = "No";
                        break;
                    default:
                        break;
                }
                value = m_VSPLogging;
            }
        }

        /// <summary>
        /// Stores "Yes" or "No" in m_KeyMgr; input with surrounding spaces, such as " true", does
        /// not match and is ignored.
        /// </summary>
        [JsonProperty]
        public string KeyMgr
        {
            get { return m_KeyMgr; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_KeyMgr = "Yes";
                        break;
                    case "false":
                        m_KeyMgr = "No";
                        break;
                    default:
                        break;
                }
                value = m_KeyMgr;
            }
        }

        /// <summary>
        /// Same translation into m_Federation; the getter never returns the raw "true"/"false"
        /// text.
        /// </summary>
        [JsonProperty]
        public string Federation
        {
            get { return m_Federation; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_Federation = "Yes";
                        break;
                    case "false":
                        m_Federation = "No";
                        break;
                    default:
                        break;
                }
                value = m_Federation;
            }
        }

        /// <summary>
        /// m_FWScan receives "Yes" for "true" and "No" for "false"; anything else leaves it as
        /// before.
        /// </summary>
        [JsonProperty]
        public string FWScan
        {
            get { return m_FWScan; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_FWScan = "Yes";
                        break;
                    case "false":
                        m_FWScan = "No";
                        break;
                    default:
                        break;
                }
                value = m_FWScan;
            }
        }

        /// <summary>
        /// Same mapping for m_SuiteB; a recognised value replaces whatever was stored earlier.
        /// </summary>
        [JsonProperty]
        public string SuiteB
        {
            get { return m_SuiteB; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_SuiteB = "Yes";
                        break;
                    case "false":
                        m_SuiteB = "No";
                        break;
                    default:
                        break;
                }
                value = m_SuiteB;
            }
        }

        /// <summary>
        /// "true" yields "Yes" and "false" yields "No" in m_SecureErase; other strings fall to the
        /// default branch and change nothing.
        /// </summary>
        [JsonProperty]
        public string SecureErase
        {
            get { return m_SecureErase; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_SecureErase = "Yes";
                        break;
                    case "false":
                        m_SecureErase = "No";
                        break;
                    default:
                        break;
                }
                value = m_SecureErase;
            }
        }

        /// <summary>
        /// Last flag, using the same mapping into m_Jitter; it stays null when never given a
        /// recognised value.
        /// </summary>
        [JsonProperty]
        public string Jitter
        {
            get { return m_Jitter; }
            internal set
            {
                switch (value)
                {
                    case "true":
                        m_Jitter = "Yes";
                        break;
                    case "false":
                        m_Jitter = "No";
                        break;
                    default:
                        break;
                }
                value = m_Jitter;
            }
        }


        #region private data members

        /// <summary>
        /// Backing fields, one per flag, each holding "Yes", "No" or null; each is written only by
        /// its matching setter.
        /// </summary>
        private string m_RC;
        private string m_VM;
        private string m_VMScript;
        private string m_DirectoryAuth;
        private string m_PowerReg;
        private string m_SmartCard;
        private string m_KD;
        private string m_Scrncap;
        private string m_MURC;
        private string m_TextCons;
        private string m_RemoteSyslog;
        private string m_EmailAlert;
        private string m_VSPLogging;
        private string m_KeyMgr;
        private string m_Federation;
        private string m_FWScan;
        private string m_SuiteB;
        private string m_SecureErase;
        private string m_Jitter;

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Returns "DRARORO.iLO.Response.Redfish.LicenseFeatures" rather than any flag values.
        /// </summary>
        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }
}
