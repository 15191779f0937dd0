using System.Net;

namespace DRARORO.Data.iLOConnector.HTTP
{
    public class DownloadFileWebClient : WebClient
    {
        private const string XAuthTokenHeader = "X-Auth-Token";

        private HttpWebRequest httpWebRequest;

        private byte[] formData;

        public DownloadFileWebClient ( HttpWebRequest httpWebRequest, byte[] formData )
        {
            this.httpWebRequest = httpWebRequest;
            this.formData = formData;
        }

        protected override WebResponse GetWebResponse ( WebRequest request )
        {
            // To configure  WebClient's HttpWebRequest

            var SSL3AndAboveSecurityProtocols = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var oldSecuritySetting = ServicePointManager.SecurityProtocol;

            if ( ServicePointManager.SecurityProtocol != SSL3AndAboveSecurityProtocols )
                ServicePointManager.SecurityProtocol = SSL3AndAboveSecurityProtocols;

            HttpWebRequest request2 = ( HttpWebRequest ) request;

            request2.Method = httpWebRequest.Method;
            request2.ContentType = httpWebRequest.ContentType;

            if ( httpWebRequest.ContentLength != -1 )
            {
                request2.ContentLength = httpWebRequest.ContentLength;
            }

            //Added to support Host header
            request2.Host = httpWebRequest.Host;

            // Add header to enable automatic decompression of web responses
            request2.AutomaticDecompression = httpWebRequest.AutomaticDecompression;
            // Enable Keep Alive connections in http header
            request2.KeepAlive = httpWebRequest.KeepAlive;
            // Http cache policy to prevent redundant requests.
            request2.CachePolicy = httpWebRequest.CachePolicy;
            request2.ServicePoint.Expect100Continue = httpWebRequest.ServicePoint.Expect100Continue;
            // Added to set timeout value.
            request2.Timeout = httpWebRequest.Timeout;
            // Added to validate certificate.
            request2.ServerCertificateValidationCallback = httpWebRequest.ServerCertificateValidationCallback;

            //Populate collection header
            request2.Headers.Add( XAuthTokenHeader, httpWebRequest.Headers[XAuthTokenHeader] );

            //Populate the form data to send to response stream
            if ( formData != null )
            {
                using ( var requestStream = request2.GetRequestStream() )
                {
                    requestStream.Write( formData, 0, formData.Length );
                }
            }

            var response = base.GetWebResponse( request );

            if ( oldSecuritySetting != SSL3AndAboveSecurityProtocols )
            {
                ServicePointManager.SecurityProtocol = oldSecuritySetting;
            }

            return response;
        }
    }
}
