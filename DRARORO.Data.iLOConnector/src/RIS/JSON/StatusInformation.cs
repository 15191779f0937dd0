/*
 * Models the "error" object, whose "@Message.ExtendedInfo" array carries the detailed messages.
 */
using Newtonsoft.Json;

namespace DRARORO.Data.iLOConnector.RIS.JSON
{
	public class StatusInformation
	{
		[JsonProperty( PropertyName  = "@Message.ExtendedInfo" )]
		public MessageExtendedinfo [] MessageExtendedInfo { get; set; }

		public string code { get; set; }

		public string message { get; set; }
	}
}
