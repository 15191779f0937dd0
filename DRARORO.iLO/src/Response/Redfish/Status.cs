/*
 * Public health, state and rolled-up health strings, shared by the storage item types.
 */
namespace DRARORO.iLO.Response.Redfish
{
    [System.Serializable]
    public class Status
    {
        public string Health { get; set; }

        public string State { get; set; }

        public string HealthRollUp { get; set; }
    }
}
