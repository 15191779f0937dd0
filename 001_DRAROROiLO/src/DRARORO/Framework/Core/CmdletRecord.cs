using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.Framework.Core
{
    /// <summary>
    /// Data stored in a Cmdlet anytime input validation, output processing, data output or error output are called, as well as anytime logging is done.
    /// </summary>
    [Serializable]
    public class CmdletRecord
    {
        #region Public Properties

        /// <summary>
        /// Parameters of the Cmdlet
        /// </summary>
        public Dictionary<string, object> Parameters { get; set; }

        /// <summary>
        /// Object containing the raw response or processed output from a command.
        /// </summary>
        public object Response { get; set; }

        /// <summary>
        /// Cmdlet status based on logged Errors and Warnings
        /// </summary>
        public CmdletRecordStatus Status
        {
            // Derived on each read from the logs, never stored: any error makes the status Error
            // even if warnings are present, then any warning makes it Warning, otherwise OK.
            get
            {
                // Throws if Error has been set to null from outside, since the setter is public.
                if (Error.Count > 0)
                    return CmdletRecordStatus.Error;

                if (Warning.Count > 0)
                    return CmdletRecordStatus.Warning;

                return CmdletRecordStatus.OK;
            }
        }

        /// <summary>
        /// StatusMessage
        /// </summary>
        public string StatusMessage { get; set; }
    
        /// <summary>
        /// Active Parameter Set Name
        /// </summary>
        public string ActiveParameterSetName { get; set; }
        
        /// <summary>
        /// Cmdlet Metadata Information
        /// </summary>
        public CmdletMetadata CmdletMetadataInformation { get; set; }

        #region Logging

        /// <summary>
        /// An <see cref="ErrorRecord" /> object representing the last error.
        /// </summary>
        public List<ErrorRecord> Error { get; set; }

        /// <summary>
        /// Debug
        /// </summary>
        public List<string> Debug { get; set; }

        /// <summary>
        /// Verbose
        /// </summary>
        public List<string> Verbose { get; set; }
        
        /// <summary>
        /// Warning
        /// </summary>
        public List<string> Warning { get; set; }

        #endregion

        /// <summary>
        /// If true, steps within the <see cref="ICommunicationModel" /> in the Communication Model <see cref="Chain" /> should be processed.
        /// </summary>
        public bool ContinueCommunicationModelProcessing { get; set; }

        /// <summary>
        /// If true, steps within the <see cref="ICmdlet" /> derived Cmdlet should be processed.
        /// </summary>
        public bool ContinueProcessingOutput { get; set; }

        /// <summary>
        /// Custom data that can be used and modified by any class within the <see cref="Chain" />
        /// </summary>
        public Dictionary<string, object> CustomData { get; set; }

        /// <summary>
        /// The set of targets to run this pass through the chain (otherwise we have null reference exceptions with the first pass through)
        /// </summary>
        /// <seealso cref="Chain" />
        public List<string> ActiveTargetIdentifier { get; set; }

        #endregion

        #region Constructors
      
        /// <summary>
        /// Constructor
        /// </summary>
        public CmdletRecord()
        {
            // Every collection starts empty rather than null so that models and the chain can add
            // to them or test Count without null checks.
            ActiveTargetIdentifier = new List<string>();
            Parameters = new Dictionary<string, object>();
            CustomData = new Dictionary<string, object>();
            Error = new List<ErrorRecord>();
            Debug = new List<string>();
            Verbose = new List<string>();
            Warning = new List<string>();
            // Both flags default to true; a step that clears one stops the rest of that stage, as
            // the raw output modes do with ContinueProcessingOutput.
            ContinueCommunicationModelProcessing = true;
            ContinueProcessingOutput = true;
        }

        #endregion
    }
}
