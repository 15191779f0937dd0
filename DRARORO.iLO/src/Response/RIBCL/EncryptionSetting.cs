/*
 * Carries the security state string from a RIBCL response, on top of its ReturnStatus base.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class EncryptionSetting : ReturnStatus
    {
        public string SecurityState { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
