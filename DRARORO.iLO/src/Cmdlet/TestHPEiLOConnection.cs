using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <para type="synopsis">This cmdlet is used to test iLO connection availability.</para>
    /// <para type="description">The Test-HPEiLOConnection cmdlet is used to test iLO connection." </para>
    /// <example> 
    /// C:\PS> $Connection = Test-HPEiLOConnection -Connection $Connection
    /// This example Test the iLO connection
    /// </example>
    /// <example> 
    /// C:\PS> $Connection = Test-HPEiLOConnection -Connection $Connection -OutputType RawRequest
    /// This example Test the iLO connection and display the request send.
    /// </example> 
    /// </summary>
    [Cmdlet(VerbsDiagnostic.Test, "HPEiLOConnection", ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class TestHPEiLOConnection : CmdletBase
    {
        /// <summary>
        /// <para type="description">iLO Connection object on which this operation to be performed.This can be retrieved from Connect-HPEiLO cmdlet.</para>
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection { get; set; }

        // Created in BeginCommand and used again in EndCommand to undo the protocol change.
        SecurityProtocolManager securityProtocolMgr;


        /// <summary>
        /// <para type="description">Perform actions before start of processing for each object.</para>
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Built fresh for each invocation so that the restore in EndCommand matches this run's
            // own set.
            securityProtocolMgr = new SecurityProtocolManager();
            // Set before validation, since the connections that pass validation are then contacted
            // over this protocol.
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// <para type="description">Validate each cmdlet record.</para>
        /// </summary>
        /// <param name="cmdletrecord">Single ciletrecord from current BeginProcessing.</param>
        /// <returns>Return Flag representing should continue flow or break,if break also gives out the best possible value for return object.</returns>
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            // Stays null when the connection is live, which tells the caller there is no
            // substitute output.
            object outputErrorObject = null;
            bool shouldContinue = true;

            // The "as" cast gives null for a non-Connection value, and the IsConnected check that
            // follows would then throw.
            DRARORO.iLO.Response.Connection connection = cmdletrecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Connection;

            // A disconnected connection is answered here with a status object, without contacting
            // the controller.
            if (!connection.IsConnected)
            {
                StatusInfo statusInfo = new StatusInfo(StatusCategory.Connectivity, DRARORO.iLO.Common.ConnectionStatus.Disconnected.ToString(), null);
                DRARORO.iLO.Response.ConnectionStatus connectionStatus = new DRARORO.iLO.Response.ConnectionStatus(connection.IP, connection.Hostname);
                // The result object is built by hand because no request is sent for this record.
                connectionStatus.IsConnected = false;
                connectionStatus.StatusInfo = statusInfo;
                // Status is OK even though the connection is down: the test itself worked, and its
                // result is carried in IsConnected and StatusInfo.
                connectionStatus.Status = StatusType.OK;
                // A false value stops this record from being sent, and the ConnectionStatus is
                // returned in place of a response.
                shouldContinue = false;
                outputErrorObject = connectionStatus;
            }

            // For example, a disconnected record gives (false, ConnectionStatus), while a
            // connected one gives (true, null) and goes on to the request.
            return new Tuple<bool, object>(shouldContinue, outputErrorObject);

        }

        /// <summary>
        /// <para type="description">Perform actions at end of processing all objects.</para> 
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol setting once every record, connected or not, has been handled.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
