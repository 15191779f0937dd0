/*
 * Declares the PowerShell cmdlet Set-HPEiLOHotKeyConfig, whose parameters carry iLO connections
 * and one key macro each for Ctrl+T, Ctrl+U, Ctrl+V, Ctrl+W, Ctrl+X and Ctrl+Y. BeginCommand
 * creates a SecurityProtocolManager and sets the security protocol, and EndCommand resets it
 * through that same instance. For each command record, ValidateCmdletRecord logs begin and end
 * and, only on a RIBCL connection, calls ValidateRIBCLCmdletRecord, which rewrites each given
 * macro from a string array into one comma-separated string inside the record. Any exception there
 * is logged with its message, inner exception and stack trace, then rethrown through ErrorHandler.
 */
using DRARORO.Framework.Core;
using Core = DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This cmdlet configures the iLO Hotkey combination or the custom macros that will send default or modified keystroke combinations to the remote client.
    /// </summary>
    [Core.Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet("Set", "HPEiLOHotKeyConfig", ConfirmImpact = ConfirmImpact.None)]
    [Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SetHPEiLOHotKeyConfig : Core.CmdletBase
    {        
        #region Main Parameter

        /// <summary>
        /// The connection object to iLO
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public Connection[] Connection
        {
            get
            {
                return m_Connection;
            }
            set
            {
                m_Connection = value;
            }
        }
        // Null until binding; this mandatory, non-empty array is what ValidateCmdletRecord later
        // reads back, one Connection per record, from the record's parameters.
        private Connection[] m_Connection = null;
        /// <summary>
        /// Macro which defines Ctrl+T [New Tab] hot key.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public string[][] CtrlT
        {
            get
            {
             return m_CtrlT;
            }
            set
            {
             m_CtrlT = value;
            }
        }
        // A jagged array in which each inner string array is one macro's list of keys;
        // ValidateRIBCLCmdletRecord expects a record to hold one such string[] under the key built
        // from CmdletParameter.HotKeyConfig.CtrlT.
        private string[][] m_CtrlT = null;
       /// <summary>
        /// Macro which defines Ctrl+U [Undo] hot key.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public string[][] CtrlU
        {
            get
            {
             return m_CtrlU;
            }
            set
            {
             m_CtrlU = value;
            }
        }
        private string[][] m_CtrlU = null;
        /// <summary>
        /// Macro which defines Ctrl+V [Paste] hot key.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public string[][] CtrlV
        {
            get
            {
             return m_CtrlV;
            }
            set
            {
             m_CtrlV = value;
            }
        }
        private string[][] m_CtrlV = null;
        /// <summary>
        /// Macro which defines Ctrl+W [Close Tab] hot key.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public string[][] CtrlW
        {
            get
            {
                return m_CtrlW;
            }
            set
            {
                m_CtrlW = value;
            }
        }
        private string[][] m_CtrlW = null;
        /// <summary>
        /// Macro which defines Ctrl+X [Cut] hot key.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public string[][] CtrlX
        {
            get
            {
                return m_CtrlX;
            }
            set
            {
                m_CtrlX = value;
            }
        }
        private string[][] m_CtrlX = null;
        /// <summary>
        /// Macro which defines Ctrl+Y [Redo] hot key.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public string[][] CtrlY
        {
            get
            {
             return m_CtrlY;
            }
            set
            {
             m_CtrlY = value;
            }
        }
        // Handled like CtrlT: ValidateNotNullOrEmpty rejects an empty outer array, and on a RIBCL
        // connection the inner keys are joined with commas.
        private string[][] m_CtrlY = null;
         /// <summary>
        /// To specify which output format to show cmdlet result. The default is "Object"
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public string OutputType
        {
            get
            {
                return m_OutputType;
            }
            set
            {
                m_OutputType = value;
            }
        }



        // Defaults to "Object" when OutputType is omitted, since validation attributes only check
        // explicitly passed values.
        string m_OutputType = "Object";

        #endregion
        // Shared by BeginCommand and EndCommand; it stays null until BeginCommand runs.
        SecurityProtocolManager securityProtocolMgr;

        protected override void BeginCommand(List<Core.CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            // Sets the protocol on the instance just stored, so EndCommand resets the same
            // manager.
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Returns (true, null) whenever it completes and never returns false, so a bad record
        // surfaces only as the exception thrown from the catch block.
        protected override Tuple<bool, object> ValidateCmdletRecord(Core.CmdletRecord cmdletrecord)
        {
            // Taken by reflection so the log lines below carry this method's name,
            // "ValidateCmdletRecord".
            string currentMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Read before the try block because both the normal logs and the catch block need
            // conn.ConnectedVia; the as cast gives null if the stored value is not a Connection.
            Connection conn = cmdletrecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(conn.ConnectedVia, currentMethodName, "Begin", Logger.Level.INFO, cmdletrecord, false, "");             
                Communication.CommunicationProtocolType connType = conn.ConnectionType;
                // Only RIBCL connections are transformed; any other connection type falls through
                // the switch and the record keeps its string arrays unchanged.
                switch (connType)
                {
                    case Communication.CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(conn.ConnectedVia, currentMethodName, "Validating parameter values.", Logger.Level.INFO, cmdletrecord, false, "");
                        ValidateRIBCLCmdletRecord(cmdletrecord);
                        break;
                }
                ErrorHandler.LogMessage(conn.ConnectedVia, currentMethodName, "End", Logger.Level.INFO, cmdletrecord, false, "");

                return new Tuple<bool, object>(true, null);
            }
            catch (Exception ex)
            {
                // Builds multi-line text; for message "x" and no inner exception it reads: a
                // newline, "ExceptionMessage:x.", a newline, "InnerException:.", a newline, then
                // "StackTrace:" and the trace, because String.Format writes null as empty.
                String exMsg = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                    System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(conn.ConnectedVia, String.Empty, String.Empty,
                    Logger.Level.ERROR, cmdletrecord, false, exMsg);
                // Only the message reaches the thrown exception; the inner exception and stack
                // trace are kept in the log entry written just above.
                throw ErrorHandler.GetException(conn.ConnectedVia, ex.Message);
            }
        }

        // Mutates the record in place, so the comma-joined strings replace the arrays for any code
        // that later reads these parameters from the record. Each macro is handled on its own and
        // a macro not given is skipped; for example {"CTRL","ALT","DEL"} under CtrlT becomes
        // "CTRL,ALT,DEL".
        private void ValidateRIBCLCmdletRecord(Core.CmdletRecord cmdletrecord)
        {
            if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.HotKeyConfig.CtrlT.ToString()))
            {
                // If the stored value is not a string[], the as cast gives null and String.Join
                // throws ArgumentNullException, which ValidateCmdletRecord logs and rethrows; null
                // elements inside the array are joined as empty text.
                cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlT.ToString()] = String.Join(",", cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlT.ToString()] as string[]);
            }

            if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.HotKeyConfig.CtrlU.ToString()))
            {
                cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlU.ToString()] = String.Join(",", cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlU.ToString()] as string[]);
            }

            if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.HotKeyConfig.CtrlV.ToString()))
            {
                cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlV.ToString()] = String.Join(",", cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlV.ToString()] as string[]);
            }

            if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.HotKeyConfig.CtrlW.ToString()))
            {
                cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlW.ToString()] = String.Join(",", cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlW.ToString()] as string[]);
            }

            if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.HotKeyConfig.CtrlX.ToString()))
            {
                cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlX.ToString()] = String.Join(",", cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlX.ToString()] as string[]);
            }

            if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.HotKeyConfig.CtrlY.ToString()))
            {
                cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlY.ToString()] = String.Join(",", cmdletrecord.Parameters[CmdletParameter.HotKeyConfig.CtrlY.ToString()] as string[]);
            }
        }

        protected override void EndCommand(List<Core.CmdletRecord> lstCmdletRecord)
        {
            // Resets the protocol set in BeginCommand through the manager stored in
            // securityProtocolMgr.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
