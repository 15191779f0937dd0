/*
 * Turns the raw RIBCL persistent boot reply from an iLO connection into a PersistentBootOrder
 * object whose BootOrder holds one string per boot device. BeginCommand creates a
 * SecurityProtocolManager and applies its protocol. EndCommand resets it through that same
 * instance, so the two must run as a pair and in that order. ProcessOutput takes each record's own
 * Connection and, only for RIBCL connections, hands the output's text to ConvertRIBCLResponse. Any
 * failure is logged in full and rethrown through ErrorHandler.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Communication;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.iLO.Communication.RIBCL;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This Cmdlet reports Persistent Boot Order
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOPersistentBootOrder")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOPersistentBootOrder : CmdletBase, IProcessRIBCL<Response.RIBCL.PersistentBootOrder>
    {
        #region ..................... Data Members .....................

        // Backing store for the Connection parameter; ProcessOutput works from the single
        // Connection stored in each record's Parameters, not from this array.
        Connection[] m_Connection;
        // Starts as "Object"; the ValidateSet on OutputType limits assigned values to Object,
        // RawRequest or RawResponse, compared without regard to case.
        string m_OutputType = "Object";
        // Stays null until BeginCommand assigns it, and EndCommand calls through it, so
        // BeginCommand must have run before EndCommand.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region ..................... Properties ......................

        /// <summary>
        /// Overrides Connection property of CmdletBase to add ValidateNotNullOrEmpty attribute and custom Parameter Array Handling
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType((int)ExtensibilityType.None)]
        [Parameter(
            Mandatory = true,
            Position = 0,
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// Output format of the cmdlet. It could be a custom object,in case of raw RIBCL/RIS communication.        
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false
            )]
        [ValueExtensibilityType((int)ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion       

        /// <summary>
        /// Initializes the Module
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager per run; SetSecurityProctocol here is paired with
            // ResetSecurityProtocol in EndCommand on this same object.
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Overrides the base method.
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            #region Local Variables declaration

            object response = null;
            // Resolves to "ProcessOutput" and tags the Begin, Converting and End log entries.
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The key is the text of CommonInputParameter.Connection; the as cast yields null
            // rather than throwing when the entry holds another type.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            #endregion

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, String.Format("Begin"), Logger.Level.INFO, cmdletRecord, false, string.Empty);

                // Only RIBCL is handled: for any other ConnectionType no case matches, response
                // stays null, and null is returned after the End entry is logged.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, String.Format("Converting RIBCL response to its respective output object."), Logger.Level.INFO, cmdletRecord, true, string.Empty);
                            // The output is taken as the raw RIBCL XML through ToString; a null
                            // output throws here and is handled by the catch below.
                            response = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                            break;
                        }

                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, String.Format("End"), Logger.Level.INFO, cmdletRecord, false, string.Empty);
                
                return response;
               
            }
            catch (Exception e)
            {
                // Puts each part on its own line: message first, then the inner exception (empty
                // when there is none, giving "InnerException:."), then the stack trace.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, String.Empty, String.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // GetException receives only ConnectedVia and the message, so the inner exception
                // and stack trace survive only in the ERROR entry logged just above.
                throw ErrorHandler.GetException(connection.ConnectedVia, e.Message);
            }
        }        

        /// <summary>
        /// Converts RIBCL response to its respective Output object
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <param name="rawRIBCLResponse"></param>
        /// <returns></returns>
        public Response.RIBCL.PersistentBootOrder ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // DEVICE is read without a null check, so the reply must contain a device list; its
            // length sizes bootOrder so each entry keeps the device's position.
            PERSISTENT_BOOT persistentBootOrder = XMLSerializer.Deserialize<PERSISTENT_BOOT>(rawRIBCLResponse);
            string[] bootOrder = new string[persistentBootOrder.DEVICE.Length];
                       
            for (int i = 0; i < persistentBootOrder.DEVICE.Length; i++)
            {
                bootOrder[i] = persistentBootOrder.DEVICE[i].value;
                // Only null skips the suffix: a device with value HDD and description Disk1 gives
                // "HDD (Disk1)", one with no description stays "HDD", and an empty description
                // gives "HDD ()".
                if (persistentBootOrder.DEVICE[i].DESCRIPTION != null)
                {
                    bootOrder[i] = bootOrder[i] +" (" + persistentBootOrder.DEVICE[i].DESCRIPTION + ")";
                }
            }
                
                     
            Response.RIBCL.PersistentBootOrder persistentBootOrderObj = new Response.RIBCL.PersistentBootOrder();

            // Fills the fields shared by output objects from cmdletRecord; BootOrder is the only
            // field this cmdlet sets itself.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, persistentBootOrderObj);
            persistentBootOrderObj.BootOrder = bootOrder;

            return persistentBootOrderObj;
        }

        /// <summary>
        /// Cleanup operation and release the allocated resources.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Pairs with the SetSecurityProctocol call in BeginCommand, using the manager created
            // there.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
