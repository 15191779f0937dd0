/*
 * Holds the outcome of one request to the iLO: the request and response URLs, the status code, the
 * headers, the raw body text and the parsed body. Status is derived only from whether Error is
 * set, so an HTTP error code alone does not make Status report Failure.
 */
namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    using System.Net;
    using System;
    using JSON;
    using DRARORO.Data.iLOConnector.Common;

    [Serializable]
	public class RISResponse
	{	
		public string RequestUrl { get; internal set; }
		
        public string ResponseUrl { get; internal set; }
		
        public HttpStatusCode HttpStatusCode { get; internal set; }
		
        public WebHeaderCollection Headers { get; internal set; }
		
        public string ResponseData { get; internal set; }

		public BaseResponse ResponseObject { get; internal set; }
        
        public ExecutionState Status
        {
            get
            {
                if (this.Error != null)
                {
                    return ExecutionState.Failure;
                }
                else
                {
                    return ExecutionState.Success;
                }
            }
        }

        public Exception Error { get; set; }

        /// <summary>
        /// Instantiate response object.
        /// </summary>        
        internal void Initialize ( HttpWebResponse httpWebResponse )
        {
            // Copies only the status code, the headers and the final URI; RequestUrl,
            // ResponseData, ResponseObject and Error are left for the caller to set.
            this.HttpStatusCode = httpWebResponse.StatusCode;			
            this.Headers = httpWebResponse.Headers;
			this.ResponseUrl = httpWebResponse.ResponseUri.ToString();
		}
	}
}
