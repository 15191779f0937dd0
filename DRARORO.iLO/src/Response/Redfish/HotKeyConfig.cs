/*
 * Result holding one string for each of the Ctrl+T through Ctrl+Y hot keys. The setters are
 * internal, so outside code can only read them, and ToString returns the full type name.
 */
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Response.Redfish
{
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
