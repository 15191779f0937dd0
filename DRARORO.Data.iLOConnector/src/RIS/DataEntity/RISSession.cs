/*
 * Holds the state of an authenticated iLO session: the target, the token, the session URL, the
 * timeout and the certificate setting, which RISRequest copies into each request built from it.
 * The constructors chain, so each one starts from a timeout of -1 and certificate checking left
 * on. Status is derived from Error, and assigning RISResponse also copies that response's Error,
 * so a failed response marks the session as failed.
 */
using System;

namespace DRARORO.Data.iLOConnector.RIS.DataEntity
{
    public class RISSession
    {
        private RISResponse risResponse;

        public string X_AUTH_TOKEN { get; set; }

        public string SessionURL { get; set; }

        public string Target { get; set; }

        public string RootUri { get; internal set; }

        public string ODataVersion { get; internal set; }

        public int Timeout { get; set; }

        public RISCommunicationType CommunicationType { get; internal set; }

        public bool DisableCertificateAuthentication { get; set; }

        public ExecutionState Status
        {
            get
            {
                if ( this.Error != null )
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

        public iLOResourceDirectory ResourceDirectory { get; set; }

        public RISResponse RISResponse
        {
            get
            {
                return risResponse;
            }
            internal set
            {
                // The value must not be null, since its Error is read; the session's Error is
                // overwritten, so a later successful response clears an earlier failure.
                risResponse = value;
                Error = value.Error;
            }
        }

        public RISSession ()
        {
            // -1 matches the default timeout that RISCredential and RISRequest use.
            Timeout = -1;
            DisableCertificateAuthentication = false;
        }

        public RISSession ( string target, string xAuthToken )
            : this()
        {
            this.Target = target;
            this.X_AUTH_TOKEN = xAuthToken;
        }

        public RISSession ( string target, string xAuthToken, int timeout )
            : this( target, xAuthToken )
        {
            Timeout = timeout;
        }

        public RISSession ( string target, string xAuthToken, int timeout, bool disableCertificateAuthentication )
            : this( target, xAuthToken, timeout )
        {
            DisableCertificateAuthentication = disableCertificateAuthentication;
        }
    }
}
