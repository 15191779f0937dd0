/*
 * Holds the hot key settings from a RIBCL response, one raw string per key combination from Ctrl-T
 * through Ctrl-Y, on top of its ReturnStatus base.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class HotKeyConfig : ReturnStatus
    {
        public string CtrlT { get; internal set; }

        public string CtrlU { get; internal set; }

        public string CtrlV { get; internal set; }

        public string CtrlW { get; internal set; }

        public string CtrlX { get; internal set; }

        public string CtrlY { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
