/*
 * Holds the current security state, the list of supported states and the encryption cipher in use,
 * all as unconverted strings.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class EncryptionSetting : ReturnStatus
    {
        public string SecurityState { get; internal set; }
        public string[] SupportedSecurityState { get; internal set; }
        public string CurrentEncryptionCipher { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
