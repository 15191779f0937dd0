/*
 * Holds processor identification fields, family, model, step, vendor, registers and microcode
 * info, as strings set only within this assembly.
 */
namespace DRARORO.iLO.Response.Redfish
{
    public class ProcessorID
	{
        public string EffectiveFamily { get; internal set; }

        public string EffectiveModel { get; internal set; }

        public string IdentificationRegisters { get; internal set; }

        public string MicrocodeInfo { get; internal set; }

        public string VendorID { get; internal set; }

        public string Step { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}
}
