/*
 * Models one resource entry of the directory as Json.NET deserializes it.
 */
namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    using Newtonsoft.Json;    
    using Newtonsoft.Json.Converters;
    using DRARORO.Data.iLOConnector.HTTP;

	public class iLOResourceInstance
	{
        [JsonProperty( PropertyName  = "@odata.id" )]
		public string odataid { get; set; }

        [JsonProperty( PropertyName  = "@odata.type" )]
		public string odatatype { get; set; }

		public string ETag { get; set; }

		/// <summary>
		/// StringEnumConverter binds each JSON string, such as "GET", to an HttpMethodType member
		/// by name.
		/// </summary>
		[JsonProperty( "HttpMethods", ItemConverterType = typeof( StringEnumConverter )) ]
		public HttpMethodType [] HttpMethods { get; set; }

		public string MemberType { get; set; }

		public string href { get; set; }
	}
}
