using System;
using System.Collections;

namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    using DRARORO.Data.iLOConnector.Common;
    using DRARORO.Data.iLOConnector.HTTP;

    public class RISRequest
    {
	    /// <summary>
	    /// Hostname or address of the iLO
	    /// </summary>
	    public string Target { get; private set; }

		/// <summary>
		/// Relative url where the request is to be sent.
		/// </summary>
		public string RelativeTargetURL { get; set; }

        /// <summary>
        /// Absolute url
        /// </summary>
        public string AbsoluteTargetURL { get; set; }

        /// <summary>
		/// X_AUTH_TOKEN retrieved from successfull RIS session
		/// </summary>
		public string X_AUTH_TOKEN	{ get; private set; }

        /// <summary>
        /// Username to be used while creating a RIS session.
        /// </summary>
	    public string Username { get; private set; }

	    /// <summary>
	    /// Password to be used while creating a RIS session.
	    /// </summary>
	    public string Password { get; private set; }

        /// <summary>
        /// Communication type used to talk to the iLO.
        /// </summary>
	    public RISCommunicationType CommunicationType { get; private set; }

	    /// <summary>
	    /// Request timeout in milliseconds.
	    /// </summary>
	    public int Timeout { get; private set; }

	    /// <summary>
	    /// Flag to disable the certificate checking - YES/NO
	    /// </summary>
	    public bool DisableCertificateAuthentication { get; private set; }

	    /// <summary>
	    /// Optional parameter - contains request headers if any
	    /// </summary>
	    public Hashtable Headers { get; set; }

        /// <summary>
        /// Specifies  the HTTP method that the Web request uses to communicate with the Web server.
        /// </summary>
	    public HttpMethodType HttpMethodType { get; set; }

        /// <summary>
        /// Content Type of Response byte format objects.
        /// </summary>
        private string m_ContentType = "application/json";

        /// <summary>
        /// Path for downloading the firmware on local disk.
        /// </summary>
        public string DownloadResponseFilePath { get; set; }                             

        public string ContentType
        {
            get
            {
                return m_ContentType;
            }
            set
            {
                m_ContentType = value;
            }
        }

        /// <summary>
        /// Contains the form data.
        /// </summary>
        public byte[] FormData { get; set; }        

        /// <summary>
        /// Specifies the Request Body consisting of data to be send to the iLO as part of request object.
        /// </summary>
	    public string Payload { get; set; }

        /// <summary>
        /// Initializes the new instance of RISRequest class with the specified risSession object.
        /// </summary>
        /// <param name="risSession">RISSession object - Created after a successfull session is created.</param>
        /// <param name="targetURL">URI which is relative to the base URI given.</param>
        /// <param name="httpMethodType">Enumeration of HttpMethodType which defines the method to be used with the request message,Supported methods are - GET, POST, PUT, DELETE, HEAD</param>
        /// <param name="targetURLType">Specifies whether the input URL is in Relative or Absolute format.</param>
        public RISRequest(RISSession risSession, string targetURL, HttpMethodType httpMethodType, TargetURLType targetURLType = TargetURLType.Relative)
		{
			if ( string.IsNullOrWhiteSpace( risSession.X_AUTH_TOKEN ) == true )
			{
				throw new MissingPropertyException( "X_AUTH_TOKEN" );
			}

		    X_AUTH_TOKEN = risSession.X_AUTH_TOKEN;
			Timeout = risSession.Timeout;
			DisableCertificateAuthentication = risSession.DisableCertificateAuthentication;
			Headers = new Hashtable();
			Target = risSession.Target;            
			CommunicationType = risSession.CommunicationType;
			HttpMethodType = httpMethodType;		

			if (targetURLType == TargetURLType.Relative)
			{
				this.RelativeTargetURL = targetURL;
			}
			else
			{
				AbsoluteTargetURL = targetURL;
			}
		}		

        public RISRequest ( RISSession session, string targetURL, HttpMethodType httpMethodType, string payload, TargetURLType targetURLType = TargetURLType.Relative )
            : this( session, targetURL, httpMethodType, targetURLType )
        {
            Payload = payload;
        }

        public RISRequest ( RISSession session, string targetURL, HttpMethodType httpMethodType, string payload, Hashtable headers, TargetURLType targetURLType = TargetURLType.Relative )
            : this( session, targetURL, httpMethodType, payload, targetURLType )
        {
            this.Headers = headers;

        }

        public RISRequest ( RISCredential risCredential, string targetURL, HttpMethodType httpMethodType, TargetURLType targetURLType = TargetURLType.Relative )
        {
            Target = risCredential.Target;
            Username = risCredential.Username;
            Password = risCredential.Password;
            Timeout = risCredential.Timeout;
            DisableCertificateAuthentication = risCredential.DisableCertificateAuthentication;
            CommunicationType = risCredential.CommunicationType;

            if ( targetURLType == TargetURLType.Relative )
            {
                RelativeTargetURL = targetURL;
            }
            else
            {
                AbsoluteTargetURL = targetURL;
            }

            this.HttpMethodType = httpMethodType;
        }

        public RISRequest ( string target, string username, string password, string targetURL, HttpMethodType httpMethodType, int timeout = -1, bool disableCertificateAuthentication = false, TargetURLType targetURLType = TargetURLType.Relative )
        {
            this.Target = target;
            this.Username = username;
            this.Password = password;
            HttpMethodType = httpMethodType;
            Timeout = timeout;
            DisableCertificateAuthentication = disableCertificateAuthentication;

            if ( targetURLType == TargetURLType.Relative )
            {
                RelativeTargetURL = targetURL;
            }
            else
            {
                AbsoluteTargetURL = targetURL;
            }
        }

        public RISRequest ( string target, string username, string password, string targetURL, HttpMethodType httpMethodType, string payload, int timeout = -1, bool disableCertificateAuthentication = false, TargetURLType targetURLType = TargetURLType.Relative )
            : this( target, username, password, targetURL, httpMethodType, timeout, disableCertificateAuthentication, targetURLType )
        {
            Payload = payload;
        }

        public RISRequest ( string target, string username, string password, string targetURL, HttpMethodType httpMethodType, string payload, Hashtable headers, int timeout = -1, bool disableCertificateAuthentication = false, TargetURLType targetURLType = TargetURLType.Relative )
            : this( target, username, password, targetURL, httpMethodType, payload, timeout, disableCertificateAuthentication, targetURLType )
        {
            Headers = headers;
        }
    }
}
