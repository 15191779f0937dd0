/*
 * Maps a JSON entry holding only an "@odata.id" link.
 */
using Newtonsoft.Json;

namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    public class JSONSchema
	{
        [JsonProperty( PropertyName  = "@odata.id" )]
		public string odataid { get; set; }
	}
}
