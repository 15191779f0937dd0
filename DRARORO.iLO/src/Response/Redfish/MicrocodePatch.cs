/*
 * Records one microcode patch as three strings; Date is kept as text, not parsed into a date type.
 */
namespace DRARORO.iLO.Response.Redfish
{
    public class MicrocodePatch
	{
        public string CPUID { get; internal set; }

        public string Date { get; internal set; }

        public string PatchID { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}
}
