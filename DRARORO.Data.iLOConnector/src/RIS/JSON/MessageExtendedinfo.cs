/*
 * Holds one extended message from an error body; ResponseStatus copies each into a
 * MsgExtendedInfo.
 */
namespace DRARORO.Data.iLOConnector.RIS.JSON
{
	public class MessageExtendedinfo
	{
		public string MessageId { get; set; }

		public string Message { get; set; }

		public string [] MessageArgs { get; set; }

		public string [] PropertiesInError { get; set; }

		public string Resolution { get; set; }

		public string Severity { get; set; }
	}
}
