namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    using DRARORO.Data.iLOConnector.HTTP;

    public class RISCredential
    {
        /// <summary>
        /// Hostname or address of the iLO
        /// </summary>
        public string Target { get; private set; }

        /// <summary>
        /// Username to access iLO
        /// </summary>
        public string Username { get; private set; }

        /// <summary>
        /// Password to access the iLO
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// Web request timeout
        /// </summary>
        public int Timeout { get; private set; }

        /// <summary>
        /// Ignore the verification of the iLO certificate
        /// </summary>
        public bool DisableCertificateAuthentication { get; private set; }        

        public RISCommunicationType CommunicationType { get; private set; }

        public RISCredential ( string target,
                               string username,
                               string password,
                               RISCommunicationType communicationType = RISCommunicationType.Redfish,
                               int timeout = -1,
                               bool disableCertificateAuthentication = false )
        {
            Target = target;
            Username = username;
            Password = password;
            Timeout = timeout;
            DisableCertificateAuthentication = disableCertificateAuthentication;
            CommunicationType = communicationType;
        }
    }
}
