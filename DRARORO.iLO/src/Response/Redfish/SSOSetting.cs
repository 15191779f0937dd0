/*
 * Holds a single sign-on settings reply: a trust mode, one privilege set for each of three roles,
 * and an array of server records.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class SSOSetting : ReturnStatus
    {
        public string TrustMode { get; internal set; }
        /// <summary>
        /// Privilige and SSOServer resolve here to the Redfish types in this namespace, not to the
        /// RIBCL bases they extend.
        /// </summary>
        public Privilige AdministratorRole { get; internal set; }
        public Privilige OperatorRole { get; internal set; }
        public Privilige UserRole { get; internal set; }
        public SSOServer[] SSOServer { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
	}

    public class SSOServer : RIBCL.SSOServer
    {
        public string RecordType { get; internal set; }
        public string ServerName { get; internal set; }
        public string Status { get; internal set; }
    }
}
