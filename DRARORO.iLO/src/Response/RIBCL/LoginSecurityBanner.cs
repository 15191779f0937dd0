/*
 * Banner query result: whether the security message is enabled, and its text, both held as
 * strings.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class LoginSecurityBanner : ReturnStatus
    {
        public string SecurityMessageEnabled { get; internal set; }

        public string SecurityMessageText { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
