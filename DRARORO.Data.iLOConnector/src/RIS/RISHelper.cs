/*
 * Sends one prepared HTTP request to an iLO endpoint and gathers whatever comes back (a body, an
 * HTTP error or an exception) into a single RISResponse instead of letting request failures
 * propagate. Both methods follow one pattern. If the process-wide
 * ServicePointManager.SecurityProtocol differs from the TLS 1.0/1.1/1.2 union, they set it to that
 * union, run the request inside try, record any failure in Error, and restore the earlier setting
 * in finally. GetRISResponse reads the body as text and, when it is JSON with an "error" token,
 * also parses it into a BaseResponse. DownloadFile passes the request and form data to
 * DownloadWebFile and keeps only the error details.
 */
using DRARORO.Data.iLOConnector.Common;
using System;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS.JSON;
using DRARORO.Data.iLOConnector.RIS.DataEntity;

namespace DRARORO.Data.iLOConnector.RIS
{
    /// <summary>
    /// This class is used for generating HTTP request and parsing response for RIS commands of GEN8 and GEN9 servers
    /// </summary>
    public class RISHelper : HttpHelper
    {
        /// <summary>
        /// It handles the request and retrives response object for RIS command request of iLO3/iLO4/iLO5
        /// </summary>
        /// <param name="httpWebRequest">HttpWebRequest object</param>
        /// <returns>Returns <see cref="RISResponse"/> object.</returns>
        public static RISResponse GetRISResponse(HttpWebRequest httpWebRequest)
        {
            // Filled step by step; callers inspect Error, ResponseData and ResponseObject rather
            // than catching exceptions.
            RISResponse risResponse = new RISResponse();
            bool changedCertTrust = false;
            // Flag union of the three TLS versions, compared by exact equality, so an original
            // setting of Tls12 alone counts as different and is replaced for the duration of the
            // call.
            SecurityProtocolType NewTlsSecurity = SecurityProtocolType.Tls
                                                   | SecurityProtocolType.Tls11
                                                   | SecurityProtocolType.Tls12;
            // Saved before any change so the finally block can put the process-wide setting back,
            // since it affects every request in the process.
            SecurityProtocolType origTlsSettting = ServicePointManager.SecurityProtocol;
            if (ServicePointManager.SecurityProtocol != NewTlsSecurity)
            {
                changedCertTrust = true;
                ServicePointManager.SecurityProtocol = NewTlsSecurity;
            }

            try
            {
                // Recorded before GetResponse so the URL is present even when the request throws.
                risResponse.RequestUrl = httpWebRequest.Address.ToString();
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    // Status details are taken from the response before its body stream is read.
                    risResponse.Initialize(httpWebResponse);
                    using (StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        risResponse.ResponseData = sr.ReadToEnd();
                    }
                }
            }
            catch (WebException webExp)
            {
                risResponse.Error = webExp;

                // The exception occurred due to an unauthenticated request or less privilege
                if (webExp.Response != null)
                {
                    // A WebException that carries a response, such as a 401 or 403, still has a
                    // body; it is read the same way as a success so the iLO's error text reaches
                    // the caller.
                    using (HttpWebResponse httpWebResponse = (HttpWebResponse)webExp.Response)
                    {
                        risResponse.Initialize(httpWebResponse);
                        using (StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream()))
                        {
                            risResponse.ResponseData = sr.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                risResponse.Error = exp;
            }
            finally
            {
                // Runs on success and failure alike; when ResponseData is null or not JSON,
                // ResponseObject stays unset.
                if (ExtensionMethod.IsValidJSON(risResponse.ResponseData))
                {
                    JObject jResponse = JsonConvert.DeserializeObject<JObject>(risResponse.ResponseData);
                    // Only bodies with a top-level "error" member are mapped to BaseResponse;
                    // ordinary resource bodies stay as raw text in ResponseData.
                    if (jResponse.SelectToken("error") != null)
                    {
                        risResponse.ResponseObject = JsonConvert.DeserializeObject<BaseResponse>(risResponse.ResponseData);
                    }
                }

                // Restores only when this call changed the setting; if it already equalled the
                // three-version union, nothing is written.
                if (origTlsSettting != NewTlsSecurity)
                {
                    if (changedCertTrust)
                    {
                        ServicePointManager.SecurityProtocol = origTlsSettting;
                    }
                }
            }

            return risResponse;
        }

        /// <summary>
        /// This method Downloads file from iLO CM.
        /// </summary>
        /// <param name="httpWebRequest">HttpWebRequest object</param>
        /// <param name="downloadFilepath">Local path and filename to save downloaded file</param>
        /// <param name="formData">Post Formdata send in http request to download file from iLO </param>
        /// <returns><see cref="RISResponse"/> </returns>
        public static RISResponse DownloadFile(HttpWebRequest httpWebRequest, string downloadFilepath, byte[] formData)
        {
            // Declared outside the try so that finally can initialize the status fields from it
            // and then close it.
            HttpWebResponse webExpResponse = null;
            RISResponse risResponse = new RISResponse();

            bool changedCertTrust = false;
            SecurityProtocolType NewTlsSecurity = SecurityProtocolType.Tls
                                                   | SecurityProtocolType.Tls11
                                                   | SecurityProtocolType.Tls12;
            SecurityProtocolType origTlsSettting = ServicePointManager.SecurityProtocol;
            if (ServicePointManager.SecurityProtocol != NewTlsSecurity)
            {
                changedCertTrust = true;
                ServicePointManager.SecurityProtocol = NewTlsSecurity;
            }

            try
            {
                risResponse.RequestUrl = httpWebRequest.Address.ToString();
                // On success only RequestUrl is set; status fields are filled from a response only
                // in the error path.
                DownloadWebFile(httpWebRequest, downloadFilepath, formData);
            }
            catch (WebException webExp)
            {
                risResponse.Error = webExp;

                if (webExp.Response != null)
                {
                    // The cast yields null for a non-HTTP response, which skips both the body read
                    // and the Initialize call.
                    webExpResponse = webExp.Response as HttpWebResponse;
                }
                if (webExpResponse != null)
                {
                    using (StreamReader sr = new StreamReader(webExpResponse.GetResponseStream()))
                    {
                        risResponse.ResponseData = sr.ReadToEnd();
                    }
                }
            }
            catch (Exception exp)
            {
                risResponse.Error = exp;
            }
            finally
            {
                if (webExpResponse != null)
                {
                    risResponse.Initialize(webExpResponse);
                    webExpResponse.Close();
                }

                if (origTlsSettting != NewTlsSecurity)
                {
                    if (changedCertTrust)
                    {
                        ServicePointManager.SecurityProtocol = origTlsSettting;
                    }
                }
            }

            return risResponse;
        }
    }
}
