/*
 * Converts the parsed "error" object of a response body into flat status fields and copies each
 * extended message into its own MsgExtendedInfo. ResponseStatus reads BaseResponse.ReturnStatus,
 * and MsgExtendedInfo mirrors MessageExtendedinfo field by field.
 */
using System;
using System.Linq;
using DRARORO.Data.iLOConnector.RIS.JSON;
namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    public class ResponseStatus
    {
        public MsgExtendedInfo [] Messages { get; set; }

        public string MessageCode { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// baseResponse must not be null; when it has no error object, MessageCode, Message and
        /// Messages all stay null.
        /// </summary>
        public ResponseStatus ( BaseResponse baseResponse )
        {
            if ( baseResponse.ReturnStatus != null )
            {
                MessageCode = baseResponse.ReturnStatus.code;
                Message = baseResponse.ReturnStatus.message;

                // Messages stays null rather than empty when there is no extended info; two
                // entries give an array of two, in the same order.
                if (
                    ( baseResponse.ReturnStatus.MessageExtendedInfo != null ) &&
                    ( baseResponse.ReturnStatus.MessageExtendedInfo.Count() > 0 )
                   )
                {
                    var msgs = baseResponse.ReturnStatus.MessageExtendedInfo.Count();
                    Messages = new MsgExtendedInfo[msgs];
                    for ( int i = 0; i < msgs; i++ )
                    {
                        Messages[i] = new MsgExtendedInfo( baseResponse.ReturnStatus.MessageExtendedInfo[i] );
                    }
                }
            }
        }
    }

    public class MsgExtendedInfo
    {
        public string MsgId { get; set; }

        public string Msg { get; set; }

        public string [] MsgArgs { get; set; }

        public string [] PropertiesInError { get; set; }

        public string Resolution { get; set; }

        public string Severity { get; set; }

        public MsgExtendedInfo ( MessageExtendedinfo messageInfo )
        {
            MsgId = messageInfo.MessageId;
            Msg = messageInfo.Message;
            // The arrays are assigned, not cloned, so both objects share the same string arrays.
            MsgArgs = messageInfo.MessageArgs;
            PropertiesInError = messageInfo.PropertiesInError;
            Resolution = messageInfo.Resolution;
            Severity = messageInfo.Severity;
        }
    }
}
