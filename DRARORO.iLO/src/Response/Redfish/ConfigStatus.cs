/*
 * Pairs two strings, IsPopulated and State, set only within this assembly.
 */
namespace DRARORO.iLO.Response.Redfish
{
    public class ConfigStatus
	{
        public string IsPopulated { get; internal set; }

        public string State { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}
}
