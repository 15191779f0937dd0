/*
 * Boot and keyboard-persistence result types, each adding one value to ReturnStatus. Internal
 * setters let only this assembly fill them, and ToString returns the full type name, such as
 * "DRARORO.iLO.Response.RIBCL.OneTimeBootOption".
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class OneTimeBootOption : ReturnStatus
    {
        public string BootSourceOverrideTarget { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class PersistentBootOrder : ReturnStatus
    {
        public string[] BootOrder { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class PersistentMouseKeyboard : ReturnStatus
    {
        public string PersistenceEnabled { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
