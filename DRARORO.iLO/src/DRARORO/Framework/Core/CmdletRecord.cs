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
            // The collections are created here, so they are never null after construction.
            Initialize();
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

        /// <summary>
        /// Instantiates a new instance of this CmdletRecord with the given PSObject
        /// </summary>
        /// <param name="psObjectRecord">The PSObject that is being processed with the Framework CmdletRecord that has been wrapped already.</param>
        public CmdletRecord(PSObject psObjectRecord) : this()
        {
            // Must run before Input is set, because Initialize clears Input.
            Initialize();
            // The passed-in object is stored as is and becomes Input.
            Input = psObjectRecord;
        }

        /// <summary>
        /// Tracks if the current record has been halted from further processing through the pipeline.
        /// </summary>
        public bool Halted { get; set; } = false;

        /// <summary>
        /// Tracks the index that the record is currently being processed at.
        /// </summary>
        public int RecordProcessingIndex { get; set; }

        /// <summary>
        /// Tracks the device name to pass to the Cmdlet for this record.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Tracks the device serial number to pass to the Cmdlet for this record.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Tracks the device SKU to pass to the Cmdlet for this record.
        /// </summary>
        public string SKU { get; set; }

        /// <summary>
        /// Tracks the Enclosure Primary IP address of the Synergy Composer to pass to the Cmdlet for this record.
        /// </summary>
        public string SynergyComposerEnclosurePrimaryIP { get; set; }

        /// <summary>
        /// Tracks the Enclosure Serial Number of the Synergy Composer to pass to the Cmdlet for this record.
        /// </summary>
        public string SynergyComposerEnclosureSerialNumber { get; set; }

        /// <summary>
        /// Tracks the command that is sent to the target.
        /// </summary>
        /// <remarks>This is object, because every command will have a different type. e.g. REST will be of type HttpWebRequest and RIBCL would be of type raw string.
        /// Binding will be done after this object is processed.</remarks>
        public object Command { get; set; }

        /// <summary>
        /// Tracks the raw response that came back from the target.
        /// </summary>
        /// <remarks>This is string because we just need the raw responses.
        /// Binding will be done after this object is processed.</remarks>
        public string RawResponse { get; set; }

        /// <summary>
        /// Tracks the original input to the Cmdlet for this record.
        /// </summary>
        /// <remarks>This is PSObject, because when piping in a complex object it is much easier to work with the PSObject type.</remarks>
        public PSObject Input { get; set; }

        /// <summary>
        /// Returns the boxed representation of the current record. Could be used to combine with PSObjects to allow for pipelining.
        /// </summary>
        public PSObject Output { get; set; }

        /// <summary>
        /// Tracks an informational message that can be added to each record for specific record context logging.
        /// </summary>
        public string InformationMessage { get; set; }

        /// <summary>
        /// Tracks the overall context of the record. This will allow the original properties of the record to be carried along with the Cmdlet record until output is generated.
        /// </summary>
        public IDictionary<string, object> Context { get; set; }

        /// <summary>
        /// Tracks the Calculated parameters for this record.
        /// </summary>
        public List<CalculatedParameter> CalculatedParameters { get; set; }

        /// <summary>
        /// A combined CalculatedParameters index for cross-dependency lookups.
        /// </summary>
        public List<CalculatedParameter> CalculatedParameterIndex { get; set; }

        /// <summary>
        /// Initializes basic, non-collection types for the CmdletRecord instance.
        /// </summary>
        internal void Initialize()
        {
            // This will need to have all non-collection types initialized to their default state.
            // This is because we are about to overwrite the ParentCmdlet etc...
            DeviceName = null;
            // Each field is reset so that reusing an instance carries no data from the last
            // record.
            SerialNumber = null;
            SKU = null;
            SynergyComposerEnclosurePrimaryIP = null;
            SynergyComposerEnclosureSerialNumber = null;
            Command = null;
            RawResponse = null;
            Input = null;
            Output = null;
            InformationMessage = null;
            StatusMessage = null;
            // New, empty lists, not cleared shared ones, so no other record's list is changed.
            CalculatedParameters = new List<CalculatedParameter>();
            // The cross-dependency index is reset along with the parameter list.
            CalculatedParameterIndex = new List<CalculatedParameter>();
            // Cleared so a reinitialized record is not skipped by the pipeline.
            Halted = false;
        }
    }

    /// <summary>
    /// A parameter value worked out from others for a record.
    /// </summary>
    public class CalculatedParameter
    {
    }
}
