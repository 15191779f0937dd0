/*
 * Response type with one flag, PersistenceEnabled, whose public setter converts "true" to "Yes"
 * and "false" to "No".
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [System.Serializable]
    public class PersistentMouseKeyboard : ReturnStatus
    {
        private string m_PersistenceEnabled;
        [JsonProperty]
        public string PersistenceEnabled
        {
            get
            {
                return m_PersistenceEnabled;
            }
            set
            {
                // There is no default case, so null or any other string falls through and
                // m_PersistenceEnabled keeps its previous value, which starts as null.
                switch (value)
                {
                    case "true":
                        m_PersistenceEnabled = "Yes";
                        break;
                    case "false":
                        m_PersistenceEnabled = "No";
                        break;
                }
                value = m_PersistenceEnabled;
            }
        }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion

    }
}
