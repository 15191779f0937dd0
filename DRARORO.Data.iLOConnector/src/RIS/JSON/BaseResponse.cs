/*
 * Maps the response body's "error" object, when present, to ReturnStatus.
 */
using Newtonsoft.Json;

namespace DRARORO.Data.iLOConnector.RIS.JSON
{
	public class BaseResponse
	{
		[JsonProperty( PropertyName  = "error" )]
		public StatusInformation ReturnStatus { get; set; }
	}
}
