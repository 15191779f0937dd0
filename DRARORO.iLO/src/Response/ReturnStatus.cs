/*
 * Serializable per-target results: ReturnStatus pairs the IP and hostname with a status and its
 * details, and ConnectionStatus adds a connected flag.
 */
using System;

namespace DRARORO.iLO.Response
{
    [Serializable]
    public class ReturnStatus
    {
        public string IP { get; internal set; }        
        public string Hostname { get; internal set; }
        public Common.StatusType Status { get; internal set; }
        public StatusInfo StatusInfo { get; internal set; }    

        /// <summary>
        /// Lets subclasses such as ConnectionStatus fill the properties themselves.
        /// </summary>
        internal ReturnStatus()
        {

        }
        
        internal ReturnStatus(string inputIP,string hostname, StatusInfo statusInfo, Common.StatusType status)
        {
            IP = inputIP;
            Hostname = hostname;
            StatusInfo = statusInfo;
            Status = status;
        }       
    }

    [Serializable]
    class ConnectionStatus : ReturnStatus
    {
        public bool IsConnected { get; internal set; }

        /// <summary>
        /// Sets only the address fields; Status, StatusInfo and IsConnected keep their defaults
        /// until assigned.
        /// </summary>
        internal ConnectionStatus(string inputIP, string hostname)
        {
            IP = inputIP;
            Hostname = hostname;
            
        }
        /// <summary>
        /// Returns the full type name rather than any field values.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
