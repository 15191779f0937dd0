/*
 * Models a JSON collection of schema links for Json.NET to deserialize, mapping the "@odata" keys
 * to plain property names.
 */
using Newtonsoft.Json;

namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    public class JSONSchemaFileCollection
	{
        [JsonProperty( PropertyName  = "@odata.context" )]
		public string odatacontext { get; set; }

        [JsonProperty( PropertyName  = "@odata.etag" )]
		public string odataetag { get; set; }

        [JsonProperty( PropertyName  = "@odata.id" )]
        public string odataid { get; set; }

        [JsonProperty( PropertyName  = "@odata.type" )]
		public string odatatype { get; set; }

		public string Description { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// The JSON "Members" array fills Schema, with each entry holding one link.
		/// </summary>
		[JsonProperty( PropertyName  = "Members" )]
		public JSONSchema [] Schema { get; set; }

		/// <summary>
		/// With no JsonProperty attribute, Json.NET binds this only to a key matching its own name.
		/// </summary>
		public int Membersodatacount { get; set; }
	}
}
