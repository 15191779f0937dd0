/*
 * Models the iLO resource directory read from JSON, mapping the "@odata" keys to plain names and
 * listing each resource in Instances.
 */
using Newtonsoft.Json;

namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    public class iLOResourceDirectory
	{
        [JsonProperty( PropertyName  = "@odata.context" )]
		public string odatacontext { get; set; }

        [JsonProperty( PropertyName  = "@odata.etag" )]
		public string odataetag { get; set; }
        
        [JsonProperty( PropertyName  = "@odata.id" )]
		public string odataid { get; set; }
        
        [JsonProperty( PropertyName  = "@odata.type" )]
		public string odatatype { get; set; }

		public string Id { get; set; }

		/// <summary>
		/// Each entry gives one resource's link, type and allowed HTTP methods.
		/// </summary>
		public iLOResourceInstance[] Instances { get; set; }

		public string Name { get; set; }
	}
}
