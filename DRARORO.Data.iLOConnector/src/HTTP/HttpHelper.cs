/*
 * Builds fully configured HttpWebRequest objects and downloads files through them.
 * CreateWebRequest sets method, content type, compression, caching, timeout, certificate handling
 * and headers, and when a payload is given writes it to the request stream before returning, so
 * the request comes back ready for GetResponse. DownloadWebFile hands an already built request and
 * its multipart form data to DownloadFileWebClient and saves the response at the given path.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Threading;

namespace DRARORO.Data.iLOConnector.HTTP
{
    public class HttpHelper
    {
        /// <summary>
        /// Creates the HTTP web request.
        /// </summary>
        /// <param name="targetURL">The target URL.</param>
        /// <param name="HTTPMethod">The HTTP method.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="headers">The headers.</param>
        /// <param name="payload">The payload.</param>
        /// <param name="requestTimeout">The request timeout in seconds.</param>
        /// <returns>Returns HttpWebRequest object </returns>
        public static HttpWebRequest CreateWebRequest(string targetURL, HttpMethodType HTTPMethod, string contentType, Hashtable headers = null, object payload = null, int requestTimeout = -1, bool disableCertificateAuthentication = false)
        {
            HttpWebRequest httpWebRequest;
            // WebRequest.Create returns an HttpWebRequest only for http and https URLs; other
            // schemes make the cast throw InvalidCastException.
            var request = WebRequest.Create(targetURL);
            httpWebRequest = (HttpWebRequest)request;
            httpWebRequest.Method = HTTPMethod.ToString();
            httpWebRequest.ContentType = contentType;
            // Responses compressed with gzip or deflate are unpacked transparently.
            httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            // Each response closes its connection, so no connection is reused between requests.
            httpWebRequest.KeepAlive = false;
            // NoCacheNoStore bypasses any local cache for both reading and storing.
            httpWebRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            // Expect100Continue lives on the ServicePoint shared for the host, so the setting also
            // reaches other requests to that host.
            httpWebRequest.ServicePoint.Expect100Continue = false;
            // -1 keeps HttpWebRequest's default timeout; any other value is seconds, e.g. 45
            // becomes 45000 ms.
            if (requestTimeout != -1)
            {
                httpWebRequest.Timeout = Convert.ToInt32(TimeSpan.FromSeconds(requestTimeout).TotalMilliseconds);
            }

            if (disableCertificateAuthentication)
            {
                httpWebRequest.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => true;
            }
            else
            {
                // null leaves certificate checks to the default validation.
                httpWebRequest.ServerCertificateValidationCallback = null;

            }

            // Headers.Add throws ArgumentException for restricted headers such as Content-Length,
            // which must be set through properties instead.
            if (headers != null)
            {
                foreach (DictionaryEntry headerItem in headers)
                {
                    httpWebRequest.Headers.Add(headerItem.Key.ToString(), headerItem.Value.ToString());
                }
            }

            if (payload != null)
            {
                // ContentLength counts UTF-8 bytes, matching the StreamWriter below, whose default
                // encoding is UTF-8 without a byte-order mark; 'é' counts as 2.
                httpWebRequest.ContentLength = Encoding.UTF8.GetByteCount(payload.ToString());
                // Once the request stream is opened here, headers and properties can no longer be
                // changed by the caller.
                using (var writer = new StreamWriter(httpWebRequest.GetRequestStream()))
                {

                    writer.Write(payload.ToString());
                }
            }

            return httpWebRequest;
        }

        /// <summary>
        /// Downloads the web file.
        /// </summary>
        /// <param name="httpWebRequest">The HTTP web request.</param>
        /// <param name="downloadFilePath">The download file path.</param>
        /// <param name="formData">The Multipart form data.</param>
        public static void DownloadWebFile(HttpWebRequest httpWebRequest, string downloadFilePath, byte[] formData)
        {
            // The client is disposed after the download, even when DownloadFile throws.
            using (var downloadFileClient = new DownloadFileWebClient(httpWebRequest, formData))
            {
                downloadFileClient.DownloadFile(httpWebRequest.RequestUri, downloadFilePath);
            }

        }

    }
}
