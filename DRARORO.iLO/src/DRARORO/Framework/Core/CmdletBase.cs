/*
 * Turns a PowerShell command's bound parameters into a list of CmdletRecord work items and runs
 * each one through overridable hooks and a communication model. ProcessRecord saves one parameter
 * snapshot and one parameter set name per pipeline object. EndProcessing then builds the records
 * (one per target identifier value when the command declares target identifiers), fills every
 * other parameter per record from the command line, the pipeline object, a property default or a
 * Read-Host prompt, and asks ShouldProcess for each record. Records that remain may be multiplied
 * by value-extensible parameters, ProcessCommand runs per record serially or on thread-pool tasks,
 * and EndProcessing writes each record's messages and Response in list order. The instance fields
 * carry state between these phases, so BeginProcessing must run before ProcessRecord, and
 * ProcessInputParameters must fill inputParameters before ProcessInputToRecords reads it.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System;
using System.Management.Automation;
using System.Linq;
using DRARORO.Framework.Logging;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using DRARORO.Framework.Communication;
using System.Collections;
using System.Text.RegularExpressions;
using System.Threading;
using System.Management;

namespace DRARORO.Framework.Core
{
    /// <summary>
    /// Derived cmdlets plug in through the virtual members at the end of the class. Initialize runs
    /// from the constructor. Each run then calls ValidateCommand on the whole list, BeginCommand,
    /// ProcessCommand for each record (which calls ValidateCmdletRecord and ProcessOutput), and
    /// EndCommand. The base ProcessCommand needs a communication factory type, which
    /// ValidateCommunicationFactory looks up by name before any record runs.
    /// </summary>
    public abstract class CmdletBase : PSCmdlet
    {

        #region Data Members

        /// <summary>
        /// Set to true in ProcessInputParameters once any input set binds a present Force switch,
        /// and never reset. While it is true, InteractiveProcess throws instead of prompting,
        /// unless overrideForce allows the prompt.
        /// </summary>
        private bool IsForceUsed = false;
        /// <summary>
        /// Holds the OverrideForce flag of the attribute that ProcessParameter last selected for
        /// the parameter it is filling. It is a field so that InteractiveProcess can read it
        /// without an extra argument. It keeps its value until another attribute is selected.
        /// </summary>
        private bool overrideForce = false;
        /// <summary>
        /// Created in the constructor, but filled only by GetCmdletMetadata in BeginProcessing. The
        /// constructor therefore hands Initialize the ExecutionFlow object before the rest of the
        /// metadata has been read.
        /// </summary>
        internal readonly CmdletMetadata cmdletMetadata;
        /// <summary>
        /// Holds one parameter set name per ProcessRecord call, in the same order as
        /// processRecordObjects. ProcessInputToRecords copies these names into each record's
        /// ActiveParameterSetName.
        /// </summary>
        private List<string> parameterSetForInteractive = new List<string>();
        /// <summary>
        /// Maps a parameter name to the value its property holds on a freshly constructed cmdlet.
        /// Switches are stored as bool, and null values and empty arrays get no entry. Value-type
        /// parameters always get an entry; for example, an int property that is never assigned is
        /// stored as 0.
        /// </summary>
        private Dictionary<string, object> paramDefaultValue = new Dictionary<string, object>();
        /// <summary>
        /// Reset for each parameter in ProcessParameter. Once InteractiveProcess has printed a
        /// blank line before the first prompt of a parameter, this flag stops it printing another.
        /// </summary>
        private bool newLineDisplayedFlag = false;
        /// <summary>
        /// Also reset for each parameter. A true value stops InteractiveProcess from printing the
        /// blank line and the parameter-name header, so ProcessParameter sets it ahead of time when
        /// only one prompt is expected.
        /// </summary>
        private bool paramNameDisplayedFlag = false;
        /// <summary>
        /// Set for the life of the cmdlet instance, so the banner that asks for required values
        /// appears once per run, however many parameters need prompting.
        /// </summary>
        private bool supplyValuesPromptFlag = false;
        /// <summary>
        /// Holds one dictionary per input object, parallel to processRecordObjects. Each dictionary
        /// keeps only parameters that have metadata, with switches converted to bool. The index j
        /// in ProcessParameter points into this list.
        /// </summary>
        private List<Dictionary<string, object>> inputParameters = new List<Dictionary<string, object>>();
        /// <summary>
        /// A copy of the bound parameters taken in BeginProcessing, before PowerShell binds any
        /// pipeline values. Code below uses it to tell a value typed on the command line from one
        /// supplied by a pipeline object.
        /// </summary>
        private Dictionary<string, object> commandLineParameters = new Dictionary<string, object>();
        /// <summary>
        /// EndProcessing returns at once if this is still false, so a run with no ProcessRecord
        /// call builds and executes no records.
        /// </summary>
        private bool IsProcessRecordCalled { get; set; }
        /// <summary>
        /// Holds the raw bound parameters of each ProcessRecord call, including common parameters
        /// such as Verbose. GetNoTargetIdentiferParameters copies these entries into records
        /// unchanged.
        /// </summary>
        private List<Dictionary<string, object>> processRecordObjects = new List<Dictionary<string, object>>();
        /// <summary>
        /// Holds the number of records created from each input object, in input order. Running sums
        /// of these counts map a record index back to the input object it came from. For example,
        /// counts [2,3] mean records 0-1 came from input 0 and records 2-4 came from input 1.
        /// </summary>
        private List<int> tIdCountInObject = new List<int>();
        /// <summary>
        /// The work list. It is built in EndProcessing, thinned by ShouldProcess, and may be
        /// replaced as a whole by ExtendCmdletRecordList, so no code should keep an older reference
        /// to it across those steps.
        /// </summary>
        private List<CmdletRecord> CmdletRecordList { get; set; }
        /// <summary>
        /// Stays true for the rest of the run once the "more values than targets" warning has been
        /// shown, so that warning appears at most once per command.
        /// </summary>
        private bool displayExtraParamValuesMessage = false;
        /// <summary>
        /// Stops the "command-line values ignored" warning from repeating within one parameter. It
        /// is cleared at the end of ProcessParameter, so each parameter can warn once.
        /// </summary>
        private bool displayedExtraCommandLineParamMessage = false;
        /// <summary>
        /// Set when BeginProcessing or ProcessRecord catches an exception. EndProcessing then skips
        /// all work, because the saved input would be incomplete.
        /// </summary>
        private bool processException = false;
        /// <summary>
        /// Used only on the parallel path with -Verbose. Each finished record adds one item, and
        /// the pipeline thread takes the items to advance the progress bar. CompleteAdding marks
        /// the point where every record task has ended.
        /// </summary>
        internal BlockingCollection<int> numberCollection { get; set; }
        /// <summary>
        /// The ceiling for thread-pool threads. ProcessCmdletRecord raises it to the processor
        /// count when the machine has more than 64 processors.
        /// </summary>
        private int maxThreadLimit = 64;
        /// <summary>
        /// True only while ProcessInputToRecords fills target identifier parameters. While it is
        /// true, GetTargetPropertyDetail describes only the first active target identifier of a
        /// record.
        /// </summary>
        private bool processingTargetIdentifiers = false;
        /// <summary>
        /// Set when BeginCommand leaves entries in Error. EndProcessing then returns without
        /// writing any record output.
        /// </summary>
        private bool haltProcessing = false;

        #endregion


        #region Public Properties

        /// <summary>
        /// Cmdlet-wide messages that derived hooks can add to, kept apart from the per-record
        /// lists. WriteGlobalInformation writes all four lists and clears them. After BeginCommand,
        /// any entry in Error stops the run.
        /// </summary>
        protected List<ErrorRecord> Error { get; set; }
        protected List<string> Debug { get; set; }
        protected List<string> Verbose { get; set; }
        protected List<string> Warning { get; set; }

        #endregion


        #region Constructors

        /// <summary>
        /// The constructor also runs for the throwaway instance that GetParameterDefaultValue
        /// creates, so Initialize runs twice per command.
        /// </summary>
        protected CmdletBase()
        {
            CmdletRecordList = new List<CmdletRecord>();
            cmdletMetadata = new CmdletMetadata();
            // Initialize runs before numberCollection and the four message lists exist, so an
            // override must not touch them. By C# rules, an override also runs before the derived
            // class's constructor body.
            Initialize(cmdletMetadata.ExecutionFlow);
            numberCollection = new BlockingCollection<int>();
            Error = new List<ErrorRecord>();
            Debug = new List<string>();
            Verbose = new List<string>();
            Warning = new List<string>();
        }

        #endregion


        #region Cmdlet Overriden Methods

        protected override void BeginProcessing()
        {
            try
            {
                // The metadata is read first, because GetParameterDefaultValue and every later
                // step walk its ParameterInfo and TargetIdentifier lists.
                cmdletMetadata.GetCmdletMetadata(this);
                // GetType() is the concrete derived type, so the defaults are taken from that
                // class's property initializers.
                GetParameterDefaultValue(GetType());
                // Cleared here and set by ProcessRecord, so that EndProcessing can tell whether
                // any input arrived.
                IsProcessRecordCalled = false;

                // BoundParameters at this point holds only the command-line values. This copy is
                // compared later against pipeline-supplied values.
                foreach (KeyValuePair<string, object> boundParameter in MyInvocation.BoundParameters)
                {
                    commandLineParameters.Add(boundParameter.Key, boundParameter.Value);
                }
            }
            catch (Exception e)
            {
                // The error is written now, and the flag makes EndProcessing skip record building.
                processException = true;
                WriteError(new ErrorRecord(e, null, ErrorCategory.InvalidOperation, null));
            }
        }

        protected override void ProcessRecord()
        {
            // Set before the try block, so a failing snapshot still counts as a call.
            // processException then stops EndProcessing.
            IsProcessRecordCalled = true;
            try
            {
                // Holds the bound parameters for this one input object. In ProcessRecord these
                // include both the command-line values and the values bound from the current
                // pipeline object.
                Dictionary<string, object> singleRecordObjects = new Dictionary<string, object>();
                foreach (var kvp in MyInvocation.BoundParameters)
                {
                    // Parameters without metadata, such as the common parameters, skip the
                    // comparison below and are always copied.
                    if (cmdletMetadata.ParameterInfo.Any(param => param.Name.Equals(kvp.Key, StringComparison.OrdinalIgnoreCase)))
                    {
                        // A bound parameter whose value is not the same object as the cmdlet's
                        // current property value is left out of this input set. The comparison is
                        // by reference for objects and by value for switches.
                        dynamic propertyValue = ((PropertyInfo[])GetType().GetProperties()).Single(property => property.Name.Equals(kvp.Key) && Attribute.IsDefined(property, typeof(ParameterCustomAttribute))).GetValue(this);
                        if (!object.Equals(kvp.Value, (object)propertyValue))
                        {
                            continue;
                        }
                    }
                    // The dictionary gets at most one entry per bound name, because
                    // BoundParameters keys are unique.
                    singleRecordObjects.Add(kvp.Key, kvp.Value);
                }

                // These two Add calls keep processRecordObjects and parameterSetForInteractive the
                // same length and in the same order. ProcessInputToRecords relies on that to pair
                // records with parameter set names.
                processRecordObjects.Add(singleRecordObjects);
                parameterSetForInteractive.Add(ParameterSetName);
            }
            catch (Exception e)
            {
                processException = true;
                WriteError(new ErrorRecord(e, null, ErrorCategory.InvalidOperation, null));
            }
        }

        protected override void EndProcessing()
        {
            try
            {
                // Nothing runs if input was never seen or if an earlier phase failed. Any errors
                // were already written where they happened.
                if (!IsProcessRecordCalled || processException)
                {
                    return;
                }

                // ShouldProcessInput returns false for a cmdlet without parameters or without
                // target identifiers, after building the records itself. In that case no defaults,
                // prompts or bool conversion of switches are applied.
                if (ShouldProcessInput())
                {
                    ProcessInputParameters();
                    ProcessInputToRecords();
                }

                // The list can be empty, for example when every input's chosen target identifier
                // is an empty array. In that case no confirmation is asked and nothing is written.
                if (CmdletRecordList.Count == 0)
                {
                    return;
                }

                // Each record gets a link to the shared metadata, so that per-record code such as
                // GetStandardErrorMessage can read HasTargetIdentifier without access to the
                // cmdlet.
                CmdletRecordList.ForEach(cmdletRecord => cmdletRecord.CmdletMetadataInformation = cmdletMetadata);

                // Records the user declines are collected here and removed after the loop, because
                // removing items from CmdletRecordList while enumerating it would throw.
                List<CmdletRecord> shouldProcessFalse = new List<CmdletRecord>();
                foreach (CmdletRecord cmdletRecord in CmdletRecordList)
                {
                    if (cmdletMetadata.HasTargetIdentifier)
                    {
                        // processingTargetIdentifiers is false at this point, so the target text
                        // joins every active target identifier. For example, a record with Server
                        // a and Port 80 gives "Server: a; Port: 80".
                        string processTarget = GetTargetPropertyDetail(cmdletRecord);
                        if (!ShouldProcess(processTarget))
                        {
                            shouldProcessFalse.Add(cmdletRecord);
                        }
                    }
                    else
                    {
                        // Without target identifiers there is nothing record-specific to show, so
                        // every record is confirmed with the same cmdlet-name text.
                        string processTarget = string.Format(FrameworkResourceStringHandler.GetString("MSG_NO_TARGET_ID_TARGET"), cmdletMetadata.CmdletName);
                        string processAction = string.Format(FrameworkResourceStringHandler.GetString("MSG_NO_TARGET_ID_ACTION"));
                        // The action text ends with the target text on a new line, and it is
                        // passed to the three-argument ShouldProcess overload, which shows the
                        // action and the caption in the prompt.
                        processAction += "\n";
                        processAction += string.Format(FrameworkResourceStringHandler.GetString("MSG_NO_TARGET_ID_TARGET"), cmdletMetadata.CmdletName);
                        string processCaption = string.Format(FrameworkResourceStringHandler.GetString("MSG_NO_TARGET_ID_CAPTION"));

                        if (!ShouldProcess(processTarget, processAction, processCaption))
                        {
                            shouldProcessFalse.Add(cmdletRecord);
                        }
                    }
                }

                // The records removed here are the ones for which ShouldProcess returned false,
                // whether because the user declined or because the command ran with -WhatIf.
                shouldProcessFalse.ForEach(cr => CmdletRecordList.Remove(cr));

                bool isWhatIfRunTime = false;

                // Only an explicit -WhatIf that evaluates to true sets this flag. -WhatIf:$false
                // leaves it false.
                if (MyInvocation.BoundParameters.ContainsKey("WhatIf") && (SwitchParameter)(MyInvocation.BoundParameters["WhatIf"]) == true)
                {
                    isWhatIfRunTime = true;
                }

                // Execution and output happen only outside WhatIf and only when at least one
                // record was confirmed.
                if (!isWhatIfRunTime && CmdletRecordList.Count > 0)
                {
                    // The factory check runs before extension, so a missing factory fails the
                    // command before any record is copied or processed.
                    ValidateCommunicationFactory();

                    // This call may replace CmdletRecordList with a longer list, and the loop
                    // below writes that new list.
                    ExtendCmdletRecordList();

                    // ProcessCmdletRecord runs the hooks and fills each record's Response, Status
                    // and message lists. It does not write records to the pipeline.
                    ProcessCmdletRecord();

                    // The cmdlet-wide errors from BeginCommand have already been written, so no
                    // record output is added after them.
                    if (haltProcessing)
                    {
                        return;
                    }

                    //WriteOutput
                    foreach (var CmdletRecord in CmdletRecordList)
                    {
                        // Output is written here, on the pipeline thread, in list order, even when
                        // the records were processed in parallel, because Write methods may only
                        // be called from the pipeline thread.
                        CmdletRecord.Verbose.ForEach(verboseText => WriteVerbose(verboseText));
                        CmdletRecord.Warning.ForEach(warningText => WriteWarning(warningText));
                        CmdletRecord.Debug.ForEach(debugText => WriteDebug(debugText));
                        // Each record's errors are written whatever its Status. Only the Response
                        // output below depends on Status.
                        CmdletRecord.Error.ForEach(errorRecord => WriteError(errorRecord));
                        if (CmdletRecord.Status != CmdletRecordStatus.Error)
                        {
                            // A null Response is written only when ExecutionFlow.AllowNullResponse
                            // is set. Otherwise a record without a response produces no pipeline
                            // object.
                            if (CmdletRecord.Response != null || cmdletMetadata.ExecutionFlow.AllowNullResponse)
                            {
                                WriteObject(CmdletRecord.Response);
                            }                            
                        }
                    }

                    // Cmdlet-wide messages added during ProcessCommand or EndCommand are written
                    // after all record output.
                    WriteGlobalInformation();
                }
            }
            catch (Exception e)
            {
                // Exceptions from record building end up here, for example a missing value in
                // Error mode, a failed interactive validation or a declined pipeline prompt. The
                // whole command then stops with a single error.
                WriteError(new ErrorRecord(e, null, ErrorCategory.InvalidOperation, null));
            }
        }

        /// <summary>
        /// Reflection with Instance and NonPublic finds the protected ProcessCommand seen from the
        /// runtime type. The factory check runs only when that method is declared by some other
        /// class than the runtime type, which means an inherited implementation that needs the
        /// factory will run.
        /// </summary>
        private void ValidateCommunicationFactory()
        {
            if (GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Where(m => (m.Name.Equals("ProcessCommand"))).FirstOrDefault() is MethodInfo baseClassMethod && baseClassMethod.DeclaringType != GetType())
            {
                // The factory is obtained by type name. A null result throws one exception, and an
                // object that does not implement ICommunicationFactory throws another.
                // ProcessCommand fetches a new instance for each record, so this one is discarded.
                object CommunicationFactory = UtilHelper.GetInstance("DRARORO.Framework.Communication.CommunicationFactory");
                if (CommunicationFactory == null)
                {
                    throw new CommunicationFactoryClassNotImplementedException();
                }
                else if (!(CommunicationFactory is ICommunicationFactory))
                {
                    throw new ICommunicationFactoryNotImplementedException();
                }
                else
                {
                    CommunicationFactory = null;
                }
            }
        }

        #endregion


        #region Helpers For Cmdlet Overriden Methods

        #region BeginProcessing

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor on the derived cmdlet.
        /// Reading the properties of this fresh instance gives the values set by property
        /// initializers.
        /// </summary>
        private void GetParameterDefaultValue(Type type)
        {
            dynamic dynamicObject = Activator.CreateInstance(type);

            foreach (ParameterMetadata parameterMetadata in cmdletMetadata.ParameterInfo)
            {
                // Single throws unless exactly one property has this exact name and carries
                // ParameterCustomAttribute. BeginProcessing catches that exception and stops the
                // run.
                object defaultValue = ((PropertyInfo[])dynamicObject.GetType().GetProperties()).Single(property => property.Name.Equals(parameterMetadata.Name) && Attribute.IsDefined(property, typeof(ParameterCustomAttribute))).GetValue(dynamicObject);

                // Parameters whose initial value is null or an empty array get no default entry,
                // so they are treated as having no default.
                if (defaultValue != null && !(defaultValue is Array && ((Array)defaultValue).Length == 0))
                {
                    // SwitchParameter is a struct, so a switch always reaches this point, and its
                    // default is stored as the bool IsPresent, normally false.
                    if (defaultValue.GetType() == typeof(SwitchParameter))
                    {
                        defaultValue = ((SwitchParameter)defaultValue).IsPresent;
                    }
                    // Add throws on a duplicate name, so each name in ParameterInfo must be
                    // unique.
                    paramDefaultValue.Add(parameterMetadata.Name, defaultValue);
                }
            }
            dynamicObject = null;
        }

        #endregion


        #region EndProcessing

        //Input
        private void ProcessInputParameters()// Added this function to check for SwitchParameter explicitly
        {
            // Each input set keeps its position in the list, so inputParameters[i] always matches
            // processRecordObjects[i]. Names are matched case-sensitively, and parameters without
            // metadata are dropped.
            foreach (var inputValueSet in processRecordObjects.Select((Value, Index) => new { Value, Index }))
            {
                Dictionary<string, object> inputParameter = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> boundParameter in inputValueSet.Value)
                {
                    dynamic paramValue = boundParameter.Value;
                    ParameterMetadata paramMetadata = null;
                    foreach (ParameterMetadata paramMetadataTemp in cmdletMetadata.ParameterInfo)
                    {
                        if (paramMetadataTemp.Name == boundParameter.Key)
                        {
                            paramMetadata = paramMetadataTemp;
                            break;
                        }
                    }

                    if (paramMetadata != null)
                    {
                        if (paramMetadata.Datatype == typeof(SwitchParameter))
                        {
                            SwitchParameter temp = (SwitchParameter)boundParameter.Value;
                            // Switches become plain bool values, so -Flag:$false is stored as
                            // false rather than as a SwitchParameter.
                            paramValue = temp.IsPresent;
                            // Only a Force switch that is actually present sets IsForceUsed.
                            // -Force:$false leaves it unchanged, and so does a Force parameter
                            // whose metadata type is not SwitchParameter.
                            if (boundParameter.Key.Equals("Force", StringComparison.OrdinalIgnoreCase))//for -Force,-Force:$false,-Force:$true,[-Force] Override Force
                            {
                                foreach (ParameterMetadata parameterMetadata in cmdletMetadata.ParameterInfo)
                                {
                                    if (parameterMetadata.Name.Equals("Force", StringComparison.OrdinalIgnoreCase) && parameterMetadata.Datatype == typeof(SwitchParameter))
                                    {
                                        bool isForce = ((SwitchParameter)boundParameter.Value).IsPresent;
                                        if (isForce)
                                        {
                                            IsForceUsed = true;
                                        }
                                    }
                                }
                            }
                        }

                        inputParameter.Add(boundParameter.Key, paramValue);
                    }
                }
                // One dictionary is added per input object, even when it is empty, so index
                // positions stay aligned.
                inputParameters.Add(inputParameter);
            }
        }

        //Main
        private void ProcessInputToRecords()
        {
            // The order is fixed. Records must exist before parameter set names are assigned, set
            // names must be assigned before ProcessParameter picks attributes, and target
            // identifiers must be filled before other parameters so that prompts can label the
            // targets.
            Logger.LogMessage(UtilHelper.FormatMessage(FrameworkResourceStringHandler.GetString("MSG_PARAMETER_PROCESSING_START"), cmdletMetadata), Logger.Level.INFO);

            // After this call, CmdletRecordList holds one record per value of each input's chosen
            // target identifier, and tIdCountInObject holds the per-input counts.
            ProcessTargetIdentifier();

            // When some input produced several records, every record takes the first input's
            // parameter set name. For example, one input with two targets gives 2 records but 1
            // name, so both records use name 0.
            if (parameterSetForInteractive.Count < CmdletRecordList.Count)
            {
                for (int recordIndex = 0; recordIndex < CmdletRecordList.Count; recordIndex++)
                {
                    CmdletRecordList[recordIndex].ActiveParameterSetName = parameterSetForInteractive[0];
                }
            }
            else
            {
                // Otherwise record i takes the name of input i. For example, three inputs with one
                // target each give names 0, 1 and 2.
                for (int recordIndex = 0; recordIndex < CmdletRecordList.Count; recordIndex++)
                {
                    CmdletRecordList[recordIndex].ActiveParameterSetName = parameterSetForInteractive[recordIndex];
                }
            }

            foreach (ParameterMetadata cmdletMetadataParam in cmdletMetadata.ParameterInfo)
            {
                // The flag is true while each target identifier is filled, so prompts label a
                // record only by the identifier it was created from.
                processingTargetIdentifiers = true;
                if (cmdletMetadataParam.IsTargetIdentifier)
                {
                    // The identifier already used to create the records is skipped inside
                    // ProcessParameter, because each record already holds it.
                    ProcessParameter(cmdletMetadataParam);
                }
                processingTargetIdentifiers = false;
            }

            // Non-target parameters come second, so their prompt labels can show every target
            // identifier filled above.
            foreach (ParameterMetadata cmdletMetadataParam in cmdletMetadata.ParameterInfo)
            {
                if (!cmdletMetadataParam.IsTargetIdentifier)
                {
                    ProcessParameter(cmdletMetadataParam);
                }
            }
        }

        /// <summary>
        /// For each input set, one target identifier is chosen and one record is made per value.
        /// For example, Server=@("a","b","c") gives three records, each with Parameters["Server"]
        /// set to one name and tIdCountInObject gaining 3.
        /// </summary>
        private void ProcessTargetIdentifier()
        {
            foreach (var singleInputValueSet in inputParameters.Select((Value, Index) => new { Value, Index }))
            {
                // When no target identifier is bound in this input set, the returned name is
                // empty, and the dictionary lookup below throws KeyNotFoundException, which
                // EndProcessing reports.
                string parameterName = SelectParameterToCreateRecords(singleInputValueSet.Value);

                List<dynamic> parameters = new List<dynamic>();
                if (singleInputValueSet.Value[parameterName] is Array)
                {
                    // Arrays are expanded through a cast to object[], which array covariance
                    // allows for arrays of reference types such as string[].
                    parameters = ((object[])singleInputValueSet.Value[parameterName]).ToList<dynamic>();
                }
                else
                {
                    parameters.Add(singleInputValueSet.Value[parameterName]);
                }
                for (int tId = 0; tId < parameters.Count; tId++)
                {

                    CmdletRecord cmdletRecord = new CmdletRecord();

                    // The creating identifier is always entry 0 of ActiveTargetIdentifier.
                    // GetTargetPropertyDetail reads that position while target identifiers are
                    // being filled.
                    cmdletRecord.ActiveTargetIdentifier.Add(parameterName);
                    cmdletRecord.Parameters.Add(parameterName, parameters[tId]);

                    CmdletRecordList.Add(cmdletRecord);
                }
                // An empty array adds 0 here and makes no records, but the entry keeps the counts
                // aligned with the inputs.
                tIdCountInObject.Add(parameters.Count);
            }

        }

        /// <summary>
        /// Only target identifiers actually bound in this input set are compared, in the order of
        /// cmdletMetadata.TargetIdentifier, because Intersect keeps the order of its first
        /// sequence. Names are matched case-sensitively.
        /// </summary>
        private string SelectParameterToCreateRecords(Dictionary<string, object> singleObject)
        {
            List<string> activeTargetIdentifierExistingInCmdletMetadata = cmdletMetadata.TargetIdentifier.Intersect(singleObject.Keys).ToList<string>();

            int maxCountForParams = 0;
            string parameterNameReturned = string.Empty;
            foreach (string parameter in activeTargetIdentifierExistingInCmdletMetadata)
            {
                dynamic value = null;
                if (singleObject.ContainsKey(parameter))
                {
                    value = singleObject[parameter];
                }
                else if (paramDefaultValue.ContainsKey(parameter))
                {
                    value = paramDefaultValue[parameter];
                }

                // An array counts by its length, and a larger count replaces the current choice
                // only when it is strictly greater. Ties therefore keep the earlier identifier.
                if (value is Array)
                {
                    if (value.Length > maxCountForParams)
                    {
                        maxCountForParams = value.Length;
                        parameterNameReturned = parameter;
                    }
                }
                else
                {
                    // A scalar, including null, counts as 1, but only if nothing has been chosen
                    // yet. For example, with the order [Server, Port], Server="a" and Port=@(1,2),
                    // Server is chosen first and Port then replaces it because 2 > 1.
                    if (maxCountForParams == 0)
                    {
                        maxCountForParams = 1;
                        parameterNameReturned = parameter;
                    }
                }
            }

            // The result is empty only when no bound target identifier is a scalar or a non-empty
            // array.
            return parameterNameReturned;
        }

        /// <summary>
        /// Fills one parameter into every record that lacks it. Each record's input object j and
        /// its position within that object are worked out, the attribute for the record's parameter
        /// set is chosen, and a value is taken according to the ParameterArrayHandler mode. The
        /// prompt flags live outside the record loop, so a "same value for all targets" answer
        /// carries across records.
        /// </summary>
        internal void ProcessParameter(ParameterMetadata parameterMetadata)
        {
            Logger.LogMessage(UtilHelper.FormatMessage(string.Format(FrameworkResourceStringHandler.GetString("MSG_PARAMETER_PROCESSING"), parameterMetadata.Name), cmdletMetadata), Logger.Level.INFO);

            newLineDisplayedFlag = false;
            paramNameDisplayedFlag = false;
            // Starts as NoAction. A record whose applicable attribute leaves NoAction matches no
            // mode below and gets no value.
            ParameterArrayHandler parameterArrayHandler = ParameterArrayHandler.NoAction;
            bool askedUseSameFlag = false;
            bool askedUseSameYesFlag = false;
            bool isMandatory = false;
            string useSameValueFlagResponse = string.Empty;
            dynamic askedValue = null;

            // parameterValue and tempList get one entry per input set, so both can be indexed by j
            // below.
            List<dynamic> parameterValue = new List<dynamic>();

            List<List<dynamic>> tempList = new List<List<dynamic>>();

            foreach (var singleInputValueSet in inputParameters.Select((Value, Index) => new { Value, Index }))
            {
                GetParameterValues(parameterMetadata, singleInputValueSet.Value, ref parameterValue, ref tempList);
            }

            foreach (var recordIndex in CmdletRecordList.Select((Value, index) => new { Value, index }))
            {
                CmdletRecord cmdletRecord = recordIndex.Value;

                // A record that already holds this parameter is skipped. This happens for the
                // target identifier chosen to create the records.
                if (cmdletRecord.Parameters.ContainsKey(parameterMetadata.Name))
                {
                    continue;
                }

                // Later target identifiers are recorded as active even if no value is found for
                // them below. GetTargetPropertyDetail skips names that have no value.
                if (cmdletMetadata.TargetIdentifier.Contains(parameterMetadata.Name))
                {
                    cmdletRecord.ActiveTargetIdentifier.Add(parameterMetadata.Name);
                }

                // recordCount is the record's global index. baseResult becomes the index of the
                // first record of the same input, so recordCount - baseResult is the position
                // within that input.
                int recordCount = recordIndex.index;
                int baseResult = recordCount;

                bool isParameterSetNotGeneric = false;
                ParameterMetadataAttribute parameterMetadataAttribute = null;

                dynamic queryCurrentParameterValue = null;
                List<dynamic> queryNextParameterValue = new List<dynamic>();
                List<int> tempList1 = new List<int>();
                int tempInt = 0;
                // Builds the running sums of records per input. For example, counts [2,3] give
                // [2,5].
                for (int i = 0; i < tIdCountInObject.Count; i++)
                {
                    tempInt = tempInt + tIdCountInObject[i];
                    tempList1.Add(tempInt);
                }
                int j = 0;
                // j is advanced while the record index has reached the end of input j. With sums
                // [2,5], record 3 passes 2 and stops below 5, so j = 1.
                for (int i = 0; i <= recordCount; i++)
                {
                    if (recordCount >= tempList1[j])
                    {
                        j++;
                    }
                }
                // The start of input j is its end minus its count. With sums [2,5] and j = 1, that
                // is 5 - 3 = 2, so record 3 sits at position 1 within input 1.
                baseResult = tempList1[j] - tIdCountInObject[j];

                // parameterValue holds the scalar value of this parameter per input object, and
                // tempList holds its array values per input object. Both are indexed by j only
                // when their length allows it. Input objects that lack the parameter add a null
                // scalar and an empty list.
                if (parameterValue.Count != 0 || queryNextParameterValue.Count != 0)
                {
                    if (parameterValue.Count > j)
                    {
                        queryCurrentParameterValue = parameterValue[j];
                    }

                    if (tempList.Count > j)
                    {
                        queryNextParameterValue = tempList[j];
                    }
                }

                // Every attribute is visited without breaking out of the loop. A generic attribute
                // always applies, a set-specific one applies only when it names the record's
                // parameter set, and the last applicable attribute sets the mode, mandatory flag
                // and OverrideForce.
                foreach (ParameterMetadataAttribute metadataAttribute in parameterMetadata.ParameterMetadataAttributeInfo)
                {
                    if (metadataAttribute.ParameterSetName != null)
                    {
                        isParameterSetNotGeneric = true;
                        if (metadataAttribute.ParameterSetName == cmdletRecord.ActiveParameterSetName)
                        {
                            parameterMetadataAttribute = metadataAttribute;
                            overrideForce = parameterMetadataAttribute.OverrideForce;
                            isMandatory = parameterMetadataAttribute.Mandatory;
                            parameterArrayHandler = parameterMetadataAttribute.ParameterArrayHandler;
                        }
                    }
                    else
                    {
                        parameterMetadataAttribute = metadataAttribute;
                        overrideForce = parameterMetadataAttribute.OverrideForce;
                        isMandatory = parameterMetadataAttribute.Mandatory;
                        parameterArrayHandler = parameterMetadataAttribute.ParameterArrayHandler;
                    }
                }

                // The parameter is left out of this record only when it has set-specific
                // attributes and none of its attributes applies to the record's parameter set.
                if ((!isParameterSetNotGeneric || (isParameterSetNotGeneric && parameterMetadataAttribute != null)))
                {
                    // CmdletGlobal values must come from the command line. The whole value, arrays
                    // included, is given unchanged to every record of the input.
                    if (parameterArrayHandler == ParameterArrayHandler.CmdletGlobal)
                    {
                        if (!commandLineParameters.ContainsKey(parameterMetadata.Name) && inputParameters[j].ContainsKey(parameterMetadata.Name))
                        {
                            // The value came only from a pipeline object, which this mode does not
                            // accept, so the command stops with the parameter name as the argument
                            // name.
                            throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_CMDLETGLOBAL_IN_PIPELINE")), parameterMetadata.Name);
                        }
                        else if (inputParameters[j].ContainsKey(parameterMetadata.Name))
                        {
                            cmdletRecord.Parameters.Add(parameterMetadata.Name, inputParameters[j][parameterMetadata.Name]);
                        }
                        else if (paramDefaultValue.ContainsKey(parameterMetadata.Name))
                        {
                            dynamic defaultValue = RetrieveParameterDefaultValue(parameterMetadata);
                            cmdletRecord.Parameters.Add(parameterMetadata.Name, defaultValue);
                        }
                    }
                    else if (parameterArrayHandler == ParameterArrayHandler.Error)
                    {
                        dynamic value = null;
                        if (queryCurrentParameterValue != null)
                        {
                            // A single value for an input with several targets is rejected at the
                            // second record. For example, with Port=80 and two targets, record 1
                            // throws.
                            if ((recordCount - baseResult) >= 1)
                            {
                                throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_PARAMETER_VALUE_NOT_SUPPLIED")), parameterMetadata.Name);
                            }
                            value = queryCurrentParameterValue;
                        }
                        else if ((queryNextParameterValue.Count > (recordCount - baseResult)))
                        {
                            value = queryNextParameterValue[(recordCount - baseResult)];
                        }
                        else
                        {
                            // A parameter that is wholly absent is simply left out when it is not
                            // mandatory. Any other shortfall throws.
                            if (queryCurrentParameterValue == null && queryNextParameterValue.Count == 0 && !isMandatory)
                            {
                                continue;
                            }
                            throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_PARAMETER_VALUE_NOT_SUPPLIED")), parameterMetadata.Name);
                        }

                        cmdletRecord.Parameters.Add(parameterMetadata.Name, value);
                    }
                    else if (parameterArrayHandler == ParameterArrayHandler.Replicate)
                    {
                        // Replicate mode: a scalar value is reused for every target of its
                        // input object. A null array element, or a missing value on a mandatory
                        // parameter, falls through to prompting.
                        dynamic value = null;
                        if (queryCurrentParameterValue != null)
                        {
                            value = queryCurrentParameterValue;
                        }
                        else if ((queryNextParameterValue.Count > (recordCount - baseResult)))
                        {
                            value = queryNextParameterValue[(recordCount - baseResult)];
                            if (value == null)
                            {
                                value = InteractiveProcess(parameterMetadata, ref askedUseSameFlag, ref askedUseSameYesFlag, ref useSameValueFlagResponse, ref askedValue, recordCount, j);
                            }
                        }
                        else if (paramDefaultValue.ContainsKey(parameterMetadata.Name))
                        {
                            value = RetrieveParameterDefaultValue(parameterMetadata);
                        }
                        else if (isMandatory)
                        {
                            // When only one prompt is expected, the header is suppressed. That is
                            // either a lone record, or exactly one record beyond the supplied
                            // array elements.
                            if (queryNextParameterValue.Count < (recordCount - baseResult))
                            {
                                if ((CmdletRecordList.Count == 1))
                                {
                                    paramNameDisplayedFlag = true;
                                }
                            }
                            else
                            {
                                if ((CmdletRecordList.Count - queryNextParameterValue.Count == 1))
                                {
                                    paramNameDisplayedFlag = true;
                                }
                            }
                            // The prompt receives the record index, which labels the target, and
                            // j, which lets InteractiveProcess reject values that should have come
                            // from the pipeline.
                            value = InteractiveProcess(parameterMetadata, ref askedUseSameFlag, ref askedUseSameYesFlag, ref useSameValueFlagResponse, ref askedValue, recordCount, j);
                        }

                        // A null result is not stored, so the record lacks the key entirely and is
                        // not given a null entry.
                        if (value != null)
                        {
                            cmdletRecord.Parameters.Add(parameterMetadata.Name, value);
                        }
                    }
                    else if (parameterArrayHandler == ParameterArrayHandler.UserInput || parameterArrayHandler == ParameterArrayHandler.ExplicitUserInput)
                    {
                        // ExplicitUserInput pre-sets the answer to "N", so InteractiveProcess
                        // never asks whether to reuse a value and prompts each target with its own
                        // label.
                        if (parameterArrayHandler == ParameterArrayHandler.ExplicitUserInput)
                        {
                            askedUseSameFlag = true;
                            askedUseSameYesFlag = true;
                            useSameValueFlagResponse = "N";
                        }

                        dynamic value = null;
                        if (queryCurrentParameterValue != null)
                        {
                            // A scalar fills only the first record of its input. For example, with
                            // Port=80 and three targets, record 0 gets 80, and records 1 and 2
                            // fall back to the default, to a prompt if the parameter is mandatory,
                            // or to no value.
                            if ((recordCount - baseResult) == 0)
                            {
                                value = queryCurrentParameterValue;
                                // With exactly two records, the scalar covers the first, and at
                                // most one prompt remains. Setting the flag here, where it
                                // persists for the next record, suppresses the header for that
                                // prompt.
                                if ((CmdletRecordList.Count == 2))
                                {
                                    paramNameDisplayedFlag = true;
                                }
                            }
                            else if (paramDefaultValue.ContainsKey(parameterMetadata.Name))
                            {
                                value = RetrieveParameterDefaultValue(parameterMetadata);
                            }
                            else if (isMandatory)
                            {
                                // The same single-prompt test as in Replicate mode, using an empty
                                // array list instead of a short one.
                                if ((queryNextParameterValue.Count == 0))
                                {
                                    if ((CmdletRecordList.Count == 1))
                                    {
                                        paramNameDisplayedFlag = true;
                                    }
                                }
                                else
                                {
                                    if ((CmdletRecordList.Count - queryNextParameterValue.Count == 1))
                                    {
                                        paramNameDisplayedFlag = true;
                                    }
                                }
                                value = InteractiveProcess(parameterMetadata, ref askedUseSameFlag, ref askedUseSameYesFlag, ref useSameValueFlagResponse, ref askedValue, recordCount, j);
                            }
                        }
                        else if ((queryNextParameterValue.Count > (recordCount - baseResult)))
                        {
                            // A null element inside a supplied array is treated as missing and
                            // prompted for, even when the parameter is not mandatory.
                            value = queryNextParameterValue[(recordCount - baseResult)];
                            if (value == null)
                            {
                                value = InteractiveProcess(parameterMetadata, ref askedUseSameFlag, ref askedUseSameYesFlag, ref useSameValueFlagResponse, ref askedValue, recordCount, j);
                            }
                        }
                        else if (paramDefaultValue.ContainsKey(parameterMetadata.Name))
                        {
                            value = RetrieveParameterDefaultValue(parameterMetadata);
                        }
                        else if (isMandatory)
                        {
                            if ((queryNextParameterValue.Count < (recordCount - baseResult)))
                            {
                                if ((CmdletRecordList.Count == 1))
                                {
                                    paramNameDisplayedFlag = true;
                                }
                            }
                            else
                            {
                                if ((CmdletRecordList.Count - queryNextParameterValue.Count == 1))
                                {
                                    paramNameDisplayedFlag = true;
                                }
                            }
                            value = InteractiveProcess(parameterMetadata, ref askedUseSameFlag, ref askedUseSameYesFlag, ref useSameValueFlagResponse, ref askedValue, recordCount, j);
                        }
                        // Prompted values are the raw strings read from Read-Host. They are
                        // validated but not converted to the parameter's type.
                        if (value != null)
                        {
                            cmdletRecord.Parameters.Add(parameterMetadata.Name, value);
                        }
                    }
                    // Checks for unused values run for every mode except CmdletGlobal, whenever
                    // the current input supplied an array.
                    if ((parameterArrayHandler != ParameterArrayHandler.CmdletGlobal && queryNextParameterValue.Count > 0))//warning values supplied but not used
                    {
                        // Write-Warning is run as a script through InvokeCommand. The warning
                        // fires once per command when an array has more elements than there are
                        // records in total.
                        if ((queryNextParameterValue.Count > CmdletRecordList.Count && !displayExtraParamValuesMessage))
                        {
                            base.InvokeCommand.InvokeScript("Write-Warning \"" + FrameworkResourceStringHandler.GetString("MSG_WARNING_PARAMETER_VALUE_MORE_THAN_TARGET") + "\"");
                            displayExtraParamValuesMessage = true;
                        }

                        if (!displayedExtraCommandLineParamMessage && commandLineParameters.Count > 0)
                        {
                            if (commandLineParameters.ContainsKey(parameterMetadata.Name))
                            {
                                // This runs only when the first input set carries more parameters
                                // than the command line, which means a pipeline object added
                                // parameters to a command-line array.
                                if (processRecordObjects[0].Count > commandLineParameters.Count)
                                {
                                    string temp = string.Empty;
                                    List<string> temp1 = new List<string>();
                                    // Collects the indexes of the input objects whose target count
                                    // is smaller than the array length. For example, counts [1,3]
                                    // with a two-element array give "[0]".
                                    foreach (var singleInputValueSet in tIdCountInObject.Select((Value, Index) => new { Value, Index }))
                                    {
                                        if ((queryNextParameterValue.Count > singleInputValueSet.Value))
                                        {
                                            temp1.Add("[" + singleInputValueSet.Index + "]");
                                        }
                                    }
                                    if (temp1.Count > 0)
                                    {
                                        temp = string.Join(",", temp1);
                                        base.InvokeCommand.InvokeScript("Write-Warning \"" + string.Format(FrameworkResourceStringHandler.GetString("MSG_WARNING_COMMANDLINE_VALUES_IGNORED"), parameterMetadata.Name, temp) + "\"");
                                        displayedExtraCommandLineParamMessage = true;
                                    }
                                }
                            }
                        }
                    }
                }

            }

            // Cleared so that the next parameter can show its own "values ignored" warning.
            displayedExtraCommandLineParamMessage = false;
        }

        /// <summary>
        /// Converts a stored default to the parameter's type. Empty arrays never reach this method,
        /// so an array default here has one element, and that element becomes the value.
        /// </summary>
        private dynamic RetrieveParameterDefaultValue(ParameterMetadata parameterMetadata)
        {
            dynamic value = paramDefaultValue[parameterMetadata.Name];
            dynamic convertedValue = null;
            if (value is Array)
            {
                // A default with several elements cannot be spread over targets, so it is rejected
                // with the parameter name.
                if ((((Array)value).Length) > 1)
                {
                    throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_INVALID_DEFAULT_VALUES"), parameterMetadata.Name));
                }

                // When the declared type equals the array's own type, ChangeType returns the array
                // unchanged and [0] takes its only element. For example, a default of {"x"} gives
                // "x".
                convertedValue = Convert.ChangeType(value, parameterMetadata.Datatype)[0];
            }
            else
            {
                bool isSwitchParameter = (parameterMetadata.Datatype == typeof(SwitchParameter));

                // Switch defaults are stored as bool, which ChangeType cannot turn into
                // SwitchParameter, so the bool is returned as it is.
                if (isSwitchParameter && value.GetType() == typeof(bool))
                {
                    return value;
                }

                // For example, a stored int default of 443 on an int parameter comes back as 443.
                // A value that does not fit the type throws.
                convertedValue = Convert.ChangeType(value, parameterMetadata.Datatype);
            }
            return convertedValue;
        }

        /// <summary>
        /// Prompts for one record's value, or reuses an earlier answer. askedUseSameFlag,
        /// askedUseSameYesFlag, useSameValueFlagResponse and askedValue are owned by
        /// ProcessParameter and passed by ref, so one "same value?" answer and its value carry
        /// across the records of one parameter. recordIndex labels the prompt, and location is the
        /// input index j.
        /// </summary>
        private dynamic InteractiveProcess(ParameterMetadata parameterMetadata, ref bool askedUseSameFlag, ref bool askedUseSameYesFlag, ref string useSameValueFlagResponse, ref dynamic askedValue, int recordIndex, int location)
        {
            // -Force promises a run without prompts, so a missing value becomes an error unless
            // the chosen attribute sets OverrideForce.
            if (IsForceUsed && !overrideForce)
            {
                throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_FORCE")), parameterMetadata.Name);
            }
            else if (inputParameters[location].ContainsKey(parameterMetadata.Name) && !commandLineParameters.ContainsKey(parameterMetadata.Name))
            {
                throw new ParameterBindingException(string.Format(FrameworkResourceStringHandler.GetString("MSG_MISSING_PIPELINE_PARAMETER"), parameterMetadata.Name));
            }

            Type type = parameterMetadata.Datatype;
            // Array parameters are prompted one element value at a time, so only the element type
            // has to be parsable.
            if (type.IsArray)
            {
                type = type.GetElementType();
            }

            // Only simple types can be entered as text. A SwitchParameter or another complex type
            // throws here.
            if (!isParsableDatatype(type))
            {
                throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_INTERACTIVE"), parameterMetadata.Name));
            }

            if (supplyValuesPromptFlag == false)
            {
                base.InvokeCommand.InvokeScript("Write-Host \"" + string.Format(FrameworkResourceStringHandler.GetString("MSG_ENTER_REQUIRED_VALUES")) + "\"");
                supplyValuesPromptFlag = true;
            }
            if ((newLineDisplayedFlag == false && paramNameDisplayedFlag == false))
            {
                base.InvokeCommand.InvokeScript("Write-Host ''");
                newLineDisplayedFlag = true;
            }
            if (paramNameDisplayedFlag == false)
            {
                base.InvokeCommand.InvokeScript("Write-Host '" + parameterMetadata.Name + "'");
                paramNameDisplayedFlag = true;
            }

            string interactiveComment = string.Empty;
            interactiveComment = recordIndex.ToString();
            // The label comes from the record's target details, such as "Server: a", so the user
            // can see which target a prompt is for.
            interactiveComment = GetTargetPropertyDetail(CmdletRecordList[recordIndex]);//For Device Specific User Input
            string promptReply = string.Empty;
            // The reuse question is asked only when more records follow this one. For example,
            // with 3 records a first prompt at record 0 asks the question, while a first prompt at
            // record 2 goes straight to the value.
            if (((CmdletRecordList.Count - recordIndex) > 1 && !askedUseSameFlag))
            {
                do
                {
                    Collection<PSObject> SameValueForAllFlag = null;
                    // The first record and later records use different wording for the same yes/no
                    // question.
                    if ((recordIndex == 0))
                    {
                        SameValueForAllFlag = base.InvokeCommand.InvokeScript("Read-Host \"" + string.Format(FrameworkResourceStringHandler.GetString("MSG_SAME_VALUE_FOR_ALL_TARGETS"), parameterMetadata.Name) + "\"");
                    }
                    else
                    {
                        SameValueForAllFlag = base.InvokeCommand.InvokeScript("Read-Host \"" + string.Format(FrameworkResourceStringHandler.GetString("MSG_SAME_VALUE_FOR_ALL_TARGETS_2"), parameterMetadata.Name) + "\"");
                    }

                    askedUseSameFlag = true;
                    // Read-Host returns one string. The loop repeats until the answer is y or n in
                    // any letter case.
                    useSameValueFlagResponse = SameValueForAllFlag[0].BaseObject.ToString();
                }
                while (!(useSameValueFlagResponse.Equals("y", StringComparison.OrdinalIgnoreCase)) && !(useSameValueFlagResponse.Equals("n", StringComparison.OrdinalIgnoreCase)));
            }

            if ((CmdletRecordList.Count - recordIndex) > 0)
            {
                if (!askedUseSameFlag)
                {
                    // The question was not asked, which happens when this is the last record. The
                    // label is added only when there are several records.
                    if ((useSameValueFlagResponse.Equals(String.Empty)))
                    {
                        if ((CmdletRecordList.Count == 1))
                        {
                            promptReply = GetInteractiveValue(string.Format("{0}", parameterMetadata.Name));
                        }
                        else
                        {
                            promptReply = GetInteractiveValue(string.Format("{0}[{1}]", parameterMetadata.Name, interactiveComment));

                        }
                    }
                }
                else if (useSameValueFlagResponse.Equals("y", StringComparison.OrdinalIgnoreCase))
                {
                    // With "y", the first record is prompted once without a label, and every later
                    // record reuses askedValue.
                    if (!askedUseSameYesFlag)
                    {
                        promptReply = GetInteractiveValue(string.Format("{0}", parameterMetadata.Name));
                        askedUseSameYesFlag = true;
                    }
                    else
                    {
                        promptReply = askedValue.ToString();
                    }
                }
                else if (useSameValueFlagResponse.Equals("n", StringComparison.OrdinalIgnoreCase))
                {
                    promptReply = GetInteractiveValue(string.Format("{0}[{1}]", parameterMetadata.Name, interactiveComment));
                }

                // A reply that fails validation throws immediately. The user is not asked again,
                // and EndProcessing reports the error.
                ValidateInteractiveInput(parameterMetadata, promptReply);
                askedValue = promptReply;
            }

            return askedValue;
        }

        /// <summary>
        /// The checks run in this order, and the first failure throws. The type check comes first,
        /// so for an int parameter "abc" fails as a format error before any range or pattern check.
        /// </summary>
        private void ValidateInteractiveInput(ParameterMetadata parameterMetadata, string promptReply)
        {
            CheckDataType(parameterMetadata, promptReply);
            CheckAllowEmptyString(parameterMetadata, promptReply);
            CheckValidateSet(parameterMetadata, promptReply);
            CheckValidatePattern(parameterMetadata, promptReply);
            CheckValidateRange(parameterMetadata, promptReply);
            CheckValidateLength(parameterMetadata, promptReply);
            CheckValidateNotNull(parameterMetadata, promptReply);
            CheckValidateNotNullOrEmpty(parameterMetadata, promptReply);
        }




        /// <summary>
        /// The converted value is thrown away, because only the exception matters. For example,
        /// "300" for a byte parameter throws OverflowException, and an empty reply for an int
        /// parameter throws FormatException.
        /// </summary>
        private void CheckDataType(ParameterMetadata parameterMetadata, string promptReply)
        {
            Type type = parameterMetadata.Datatype;
            if (type.IsArray)
            {
                type = type.GetElementType();
            }

            Convert.ChangeType(promptReply, type);
        }

        /// <summary>
        /// This check only affects parameters whose type accepts an empty reply, such as string.
        /// Other types have already failed the conversion check.
        /// </summary>
        private void CheckAllowEmptyString(ParameterMetadata parameterMetadata, string promptReply)
        {
            if (!parameterMetadata.AllowEmptyString)
            {
                if (promptReply == string.Empty)
                {
                    throw new ParameterBindingException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_EMPTY_STRING_NOT_ALLOWED"), parameterMetadata.Name));
                }
            }
        }

        /// <summary>
        /// Item1 lists the allowed values, and Item2 selects a case-insensitive match. For example,
        /// with {"On","Off"}, "ON" passes when Item2 is true and fails when it is false.
        /// </summary>
        private void CheckValidateSet(ParameterMetadata parameterMetadata, string promptReply)
        {
            if (parameterMetadata.ValidateSet != null)
            {
                bool IsMatching = true;
                if (promptReply != null)
                {
                    string stringAllowedValues = string.Join(",", parameterMetadata.ValidateSet.Item1);
                    if (parameterMetadata.ValidateSet.Item2)
                    {
                        List<string> tempList = parameterMetadata.ValidateSet.Item1.Select((value) =>
                        {
                            // Both the allowed values and the reply are lower-cased with the
                            // current culture before comparison.
                            value = value.ToLower();
                            return value;
                        }).ToList();
                        if (!(tempList.Contains(promptReply.ToLower())))
                        {
                            IsMatching = false;
                        }
                    }
                    else
                    {
                        if (!parameterMetadata.ValidateSet.Item1.Contains(promptReply))
                        {
                            IsMatching = false;
                        }
                    }
                    if (!IsMatching)
                    {
                        throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATESET"), new object[] { parameterMetadata.Name, promptReply, stringAllowedValues }));
                    }
                }
                else
                {
                    throw new PSArgumentNullException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATE_NULL_OR_EMPTY"), parameterMetadata.Name));
                }
            }
        }

        private void CheckValidatePattern(ParameterMetadata parameterMetadata, string promptReply)
        {
            if (parameterMetadata.ValidatePattern != null)
            {
                if (promptReply != null)
                {

                    string patternString = parameterMetadata.ValidatePattern.Item1;
                    // Item2 holds optional RegexOptions. Without them the default options apply.
                    // Regex.IsMatch succeeds on a match anywhere in the reply unless the pattern
                    // is anchored, so "\d+" accepts "a1".
                    if (parameterMetadata.ValidatePattern.Item2 == null)
                    {
                        if (!Regex.IsMatch(promptReply, parameterMetadata.ValidatePattern.Item1))
                        {
                            throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATE_PATTERN"), new object[] { parameterMetadata.Name, promptReply, patternString }));
                        }
                    }
                    else
                    {
                        if (!Regex.IsMatch(promptReply, parameterMetadata.ValidatePattern.Item1, (RegexOptions)parameterMetadata.ValidatePattern.Item2))
                        {
                            throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATE_PATTERN_WITH_REGEX_OPTION"), parameterMetadata.Name, promptReply, patternString, parameterMetadata.ValidatePattern.Item2.ToString()));
                        }
                    }
                }
                else
                {
                    throw new PSArgumentNullException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATE_NULL_OR_EMPTY"), parameterMetadata.Name));
                }
            }
        }

        private void CheckValidateRange(ParameterMetadata parameterMetadata, string promptReply)
        {
            if (parameterMetadata.ValidateRange != null)
            {
                // The reply and both bounds are converted to the parameter's type, or to its
                // element type for arrays, then compared through dynamic operators.
                Type type = parameterMetadata.Datatype;
                if (type.IsArray)
                {
                    type = type.GetElementType();
                }
                var tempRangeMin = (dynamic)Convert.ChangeType(promptReply, type);
                var paramMin = (dynamic)Convert.ChangeType(parameterMetadata.ValidateRange.Item1, type);
                var paramMax = (dynamic)Convert.ChangeType(parameterMetadata.ValidateRange.Item2, type);

                // Both bounds are inclusive. For example, with an int range 1 to 65535, "0" fails
                // the minimum check and "70000" fails the maximum check.
                if (tempRangeMin < paramMin)
                {
                    throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATE_RANGE_MINIMUM"), parameterMetadata.Name, tempRangeMin, paramMin));
                }
                else if (tempRangeMin > paramMax)
                {
                    throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATE_RANGE_MAXIMUM"), parameterMetadata.Name, tempRangeMin, paramMax));
                }
            }
        }

        /// <summary>
        /// Checks the length of the typed text itself, whatever the parameter's type. For example,
        /// "0080" counts as 4 characters, and both limits are inclusive.
        /// </summary>
        private void CheckValidateLength(ParameterMetadata parameterMetadata, string promptReply)
        {
            if (parameterMetadata.ValidateLength != null)
            {
                if (promptReply != null)
                {
                    if (promptReply.Length < parameterMetadata.ValidateLength.Item1)
                    {
                        throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATE_LENGTH_MINIMUM"), new object[] { parameterMetadata.Name, promptReply.Length, promptReply, parameterMetadata.ValidateLength.Item1 }));
                    }
                    else if (promptReply.Length > parameterMetadata.ValidateLength.Item2)
                    {
                        throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATE_LENGTH_MAXIMUM"), new object[] { parameterMetadata.Name, promptReply.Length, promptReply, parameterMetadata.ValidateLength.Item2 }));
                    }
                }
                else if (promptReply == null && parameterMetadata.ValidateLength.Item1 > 0)
                {
                    throw new ArgumentException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATE_SHORT_LENGTH"), parameterMetadata.Name, 0, parameterMetadata.ValidateLength.Item1));
                }
            }
        }

        private void CheckValidateNotNull(ParameterMetadata parameterMetadata, string promptReply)
        {
            // Only null fails this check. An empty string passes, and CheckValidateNotNullOrEmpty
            // handles that case.
            if (parameterMetadata.ValidateNotNull)
            {
                if (promptReply == null)
                {
                    throw new PSArgumentNullException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_ARGUMENT_BIND_EXCEPTION"), parameterMetadata.Name));
                }
            }
        }

        private void CheckValidateNotNullOrEmpty(ParameterMetadata parameterMetadata, string promptReply)
        {
            if (parameterMetadata.ValidateNotNullOrEmpty)
            {
                if (string.IsNullOrEmpty(promptReply))
                {
                    throw new PSArgumentNullException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_VALIDATE_NULL_OR_EMPTY"), parameterMetadata.Name));
                }
            }
        }

        /// <summary>
        /// Adds one scalar and one list for each input object. An object without the parameter
        /// adds a null scalar and an empty list. A one-element
        /// array counts as a scalar with an empty list. A longer array gives a null scalar plus its
        /// elements. For example, [5] becomes scalar 5, and [5,6] becomes null with list [5,6].
        /// </summary>
        private void GetParameterValues(ParameterMetadata parameterMetadata, Dictionary<string, object> singleInputObject, ref List<dynamic> parameterValue, ref List<List<dynamic>> tempList)
        {
            // The key lookup is case-sensitive, so a parameter is found only under the exact name
            // used in the metadata.
            if (!((IEnumerable<string>)singleInputObject.Keys).Contains(parameterMetadata.Name))
            {
                parameterValue.Add(null);
                tempList.Add(new List<dynamic>());
                return;
            }
            dynamic value = singleInputObject[parameterMetadata.Name];
            List<dynamic> temp = new List<dynamic>();
            dynamic temp1 = null;
            if (value is Array)
            {
                // The array is walked as IEnumerable, so arrays of any element type are split into
                // the list here.
                foreach (dynamic i in (IEnumerable)value)
                {
                    temp.Add(i);
                }
                if (temp.Count == 1)
                {
                    temp1 = temp[0];
                    temp.Clear();
                }
            }
            else
            {
                temp1 = value;
            }
            parameterValue.Add(temp1);
            tempList.Add(temp);
        }

        #endregion


        /// <summary>
        /// Builds the standard error for a failed record and adds it to the record's Error list.
        /// Derived code may call it after setting StatusMessage. Records with target identifiers
        /// get the target text in the exception.
        /// </summary>
        protected void GetStandardErrorMessage(CmdletRecord cmdletRecord)
        {
            ErrorRecord errorRecord = null;

            if (cmdletRecord.CmdletMetadataInformation.HasTargetIdentifier)
            {
                string activeTargetIdentifierParameterValue = GetCmdletRecordTargetIdentiferDetail(cmdletRecord);
                CustomException targetCustomException;
                // StatusMessage is parsed as a CustomException member name. Only
                // ICommunicationModelNotImplementedException is mapped; any other parsed member
                // leaves errorRecord null, so nothing is added.
                if (Enum.TryParse(cmdletRecord.StatusMessage, out targetCustomException))
                {
                    switch (targetCustomException)
                    {
                        case CustomException.ICommunicationModelNotImplementedException:
                            errorRecord = new ErrorRecord(new ICommunicationModelNotImplementedException(activeTargetIdentifierParameterValue), null, ErrorCategory.NotImplemented, null);
                            break;
                    }
                }
                else
                {
                    // A null or unknown status text gives the generic device exception, carrying
                    // the target text.
                    errorRecord = new ErrorRecord(new UnknownDeviceSpecificException(activeTargetIdentifierParameterValue), null, ErrorCategory.NotSpecified, null);
                }
            }
            else if (!string.IsNullOrWhiteSpace(cmdletRecord.StatusMessage))
            {
                // Without target identifiers, any non-blank status text becomes a plain exception
                // message.
                errorRecord = new ErrorRecord(new Exception(cmdletRecord.StatusMessage), null, ErrorCategory.NotSpecified, null);
            }
            else
            {
                errorRecord = new ErrorRecord(new UnknownDeviceSpecificException(), null, ErrorCategory.NotSpecified, null);
            }

            if (errorRecord != null)
            {
                cmdletRecord.Error.Add(errorRecord);
            }
        }

        /// <summary>
        /// Describes a record's target for ShouldProcess text and prompt labels. Simple values
        /// appear as "Name: value", and complex objects are described by GetTargetProperty. Several
        /// entries are joined with "; ".
        /// </summary>
        private string GetTargetPropertyDetail(CmdletRecord cmdletRecord)
        {
            List<string> targetIdentifierParameterDetail = new List<string>();

            if (processingTargetIdentifiers)
            {
                // While target identifiers are being filled, only entry 0 is used. That is the
                // identifier the record was created from, and ProcessTargetIdentifier always sets
                // it, so the index exists.
                string targetIdentifierParameter = cmdletRecord.ActiveTargetIdentifier[0];
                if (!string.IsNullOrWhiteSpace(targetIdentifierParameter) && cmdletRecord.Parameters.ContainsKey(targetIdentifierParameter) && cmdletRecord.Parameters[targetIdentifierParameter] != null)
                {
                    Object targetIdentifierParameterValue = cmdletRecord.Parameters[targetIdentifierParameter];
                    if (isParsableDatatype(targetIdentifierParameterValue.GetType()))
                    {
                        targetIdentifierParameterDetail.Add(string.Format("{0}: {1}", targetIdentifierParameter, targetIdentifierParameterValue.ToString()));
                    }
                    else
                    {
                        targetIdentifierParameterDetail.Add(GetTargetProperty(targetIdentifierParameterValue));
                    }
                }
            }

            else
            {
                // Outside that phase, every active identifier with a non-null value is described,
                // in the order it was added.
                foreach (string targetIdentifierParameter in cmdletRecord.ActiveTargetIdentifier)
                {
                    if (!string.IsNullOrWhiteSpace(targetIdentifierParameter) && cmdletRecord.Parameters.ContainsKey(targetIdentifierParameter) && cmdletRecord.Parameters[targetIdentifierParameter] != null)
                    {
                        Object targetIdentifierParameterValue = cmdletRecord.Parameters[targetIdentifierParameter];
                        if (isParsableDatatype(targetIdentifierParameterValue.GetType()))
                        {
                            targetIdentifierParameterDetail.Add(string.Format("{0}: {1}", targetIdentifierParameter, targetIdentifierParameterValue.ToString()));
                        }
                        else
                        {
                            targetIdentifierParameterDetail.Add(GetTargetProperty(targetIdentifierParameterValue));
                        }
                    }
                }
            }

            if (targetIdentifierParameterDetail.Count > 0)
            {
                return string.Join("; ", targetIdentifierParameterDetail.ToArray());
            }
            // Returns an empty string when no identifier has a value, so a prompt label or
            // ShouldProcess target may be blank.
            return string.Empty;
        }

        /// <summary>
        /// Builds the same joined text as GetTargetPropertyDetail but always uses every active
        /// identifier, so the error messages show the full target.
        /// </summary>
        private string GetCmdletRecordTargetIdentiferDetail(CmdletRecord cmdletRecord)
        {
            List<string> targetIdentifierParameterDetail = new List<string>();

            foreach (string targetIdentifierParameter in cmdletRecord.ActiveTargetIdentifier)
            {
                if (!string.IsNullOrWhiteSpace(targetIdentifierParameter) && cmdletRecord.Parameters.ContainsKey(targetIdentifierParameter) && cmdletRecord.Parameters[targetIdentifierParameter] != null)
                {
                    Object targetIdentifierParameterValue = cmdletRecord.Parameters[targetIdentifierParameter];
                    if (isParsableDatatype(targetIdentifierParameterValue.GetType()))
                    {
                        targetIdentifierParameterDetail.Add(string.Format("{0}: {1}", targetIdentifierParameter, targetIdentifierParameterValue.ToString()));
                    }
                    else
                    {
                        targetIdentifierParameterDetail.Add(GetTargetProperty(targetIdentifierParameterValue));
                    }
                }
            }

            if (targetIdentifierParameterDetail.Count > 0)
            {
                return string.Join("; ", targetIdentifierParameterDetail.ToArray());
            }
            return string.Empty;
        }

        /// <summary>
        /// Lists the public properties, then the public fields, that carry
        /// IsTargetPropertyAttribute and have parsable types, joined with ", ". For example,
        /// Host="h" and Id=3 give "Host: h, Id: 3". Convert.ToString turns a null member into an
        /// empty string.
        /// </summary>
        private string GetTargetProperty(object value)
        {
            List<string> targetProperty = new List<string>();
            var properties = value.GetType().GetProperties().Where(prop => Attribute.IsDefined(prop, typeof(IsTargetPropertyAttribute)));
            foreach (PropertyInfo property in properties)
            {
                if (isParsableDatatype(property.PropertyType))
                {
                    targetProperty.Add(string.Format("{0}: {1}", property.Name, Convert.ToString(property.GetValue(value))));
                }
            }
            var fields = value.GetType().GetFields().Where(prop => Attribute.IsDefined(prop, typeof(IsTargetPropertyAttribute)));
            foreach (FieldInfo field in fields)
            {
                if (isParsableDatatype(field.FieldType))
                {
                    targetProperty.Add(string.Format("{0}: {1}", field.Name, Convert.ToString(field.GetValue(value))));
                }
            }

            return string.Join(", ", targetProperty.ToArray());
        }

        private string GetInteractiveValue(string parameterName)
        {
            string promptReply = string.Empty;

            // Single quotes in the label are doubled so the label stays literal inside the
            // single-quoted Read-Host argument. For example, O'Brien becomes 'O''Brien'.
            Collection<PSObject> promptReplyCollection = base.InvokeCommand.InvokeScript("Read-Host '" + parameterName.Replace("'", "''") + "'");
            promptReply = promptReplyCollection[0].ToString();

            return promptReply;
        }

        /// <summary>
        /// Reports whether a type can be typed in as text. Primitives pass, and so do types whose
        /// TypeCode is not Object, such as string, decimal, DateTime and enums. The list admits
        /// DateTimeOffset, TimeSpan and Guid, and Nullable&lt;T&gt; passes when T does. So int?
        /// passes, while string[] and SwitchParameter fail.
        /// </summary>
        private bool isParsableDatatype(Type datatype)
        {
            if (datatype != null)
            {
                if (!datatype.IsPrimitive)
                {
                    Type[] types = new Type[] { typeof(Enum), typeof(String), typeof(Decimal), typeof(DateTime), typeof(DateTimeOffset), typeof(TimeSpan), typeof(Guid) };
                    if (types.Contains(datatype) || (Type.GetTypeCode(datatype) != TypeCode.Object))
                    { return true; }
                    else
                    {
                        return ((datatype.IsGenericType) && (datatype.GetGenericTypeDefinition() == typeof(Nullable<>)) && isParsableDatatype(datatype.GetGenericArguments()[0]));
                    }
                }
                return true;
            }
            else
            { return false; }
        }

        /// <summary>
        /// Returns true only when the cmdlet has parameters and at least one target identifier. In
        /// every other case it builds CmdletRecordList itself, and the full parameter processing is
        /// skipped.
        /// </summary>
        private bool ShouldProcessInput()
        {
            bool shouldProcess = true;
            CmdletRecord singleCmdletRecord = new CmdletRecord();
            int cmdletParamCount = cmdletMetadata.ParameterInfo.Count;
            if (cmdletParamCount == 0)//Empty CmdLet
            {
                shouldProcess = false;
                // A cmdlet without parameters gets exactly one empty record, however many pipeline
                // objects arrived.
                CmdletRecordList.Add(singleCmdletRecord);
            }
            else
            {
                if (!(cmdletMetadata.HasTargetIdentifier))//No TargetIdentifier CmdLet
                {
                    shouldProcess = false;
                    GetNoTargetIdentiferParameters();
                }
            }
            return shouldProcess;
        }

        /// <summary>
        /// Makes one record per ProcessRecord call, copying the raw bound values unchanged. Common
        /// parameters are included, and switches stay SwitchParameter values.
        /// </summary>
        private void GetNoTargetIdentiferParameters()
        {
            for (int recordIndex = 0; recordIndex < processRecordObjects.Count; recordIndex++)
            {
                Dictionary<string, dynamic> singleInputValueSet = processRecordObjects[recordIndex];
                CmdletRecord cmdletRecord = new CmdletRecord();
                foreach (string singleObject in singleInputValueSet.Keys)
                {
                    cmdletRecord.Parameters.Add(singleObject, singleInputValueSet[singleObject]);
                }
                CmdletRecordList.Add(cmdletRecord);
            }
        }

        /// <summary>
        /// Without a record, returns every metadata parameter whose ValueExtensibilityType is not
        /// None. With a record, returns the record's own parameters of that kind. Each key in the
        /// record must have metadata with the exact same name, or First throws.
        /// </summary>
        private List<ParameterMetadata> GetExtensibleParameter(CmdletRecord cmdletRecord = null)
        {
            List<ParameterMetadata> lstParameter = new List<ParameterMetadata>();
            List<ExtensibilityType> extensibleType = new List<ExtensibilityType>();
            foreach (ExtensibilityType item in Enum.GetValues(typeof(ExtensibilityType)))
            {
                if (item != ExtensibilityType.None)
                {
                    extensibleType.Add(item);
                }
            }

            if (cmdletRecord == null)
            {
                if (cmdletMetadata.ParameterInfo.Any(param => extensibleType.Contains(param.ValueExtensibilityType)))
                {
                    lstParameter = cmdletMetadata.ParameterInfo.Where(param => extensibleType.Contains(param.ValueExtensibilityType)).ToList();
                }
            }
            else
            {
                foreach (var parameter in cmdletRecord.Parameters)
                {
                    ParameterMetadata parameterMetada = cmdletMetadata.ParameterInfo.First(parameterInfo => parameterInfo.Name.Equals(parameter.Key));
                    if (extensibleType.Contains(parameterMetada.ValueExtensibilityType))
                    {
                        lstParameter.Add(parameterMetada);
                    }
                }
            }
            return lstParameter;
        }

        /// <summary>
        /// Expands one record into the cross product of its extensible parameters' values. The
        /// result is written into finalCmdletRecordList, which must start empty. Each parameter
        /// multiplies the current list, so two values for one parameter and two for another give
        /// four records.
        /// </summary>
        private void ProcessValueExtensibileType(CmdletRecord cmdletRecord, List<ParameterMetadata> lstParameterMetadata, ref List<CmdletRecord> finalCmdletRecordList)
        {
            // Sorting by the enum name puts DefaultIPExtension before DeviceImplemented, so IP
            // extension always multiplies the records first.
            lstParameterMetadata = lstParameterMetadata.OrderBy(param => param.ValueExtensibilityType.ToString()).ToList();
            List<CmdletRecord> lstCmdletRecord = new List<CmdletRecord>();
            int listCount = 1;
            foreach (ParameterMetadata parameterMetadata in lstParameterMetadata)
            {
                for (int i = 0; i < listCount; i++)
                {
                    switch (parameterMetadata.ValueExtensibilityType.ToString())
                    {
                        case "DefaultIPExtension":
                            // The first expanding parameter works from the original record. Later
                            // parameters expand each copy already in the list into
                            // lstCmdletRecord.
                            if (finalCmdletRecordList.Count == 0)
                            {
                                DefaultIPExtender.GetDefaultIPExtension(parameterMetadata.Name, cmdletRecord, ref finalCmdletRecordList);
                            }
                            else
                            {
                                DefaultIPExtender.GetDefaultIPExtension(parameterMetadata.Name, finalCmdletRecordList[i], ref lstCmdletRecord);
                                // The expanded copy is set to null. The whole list is then
                                // replaced by lstCmdletRecord after the inner loop.
                                finalCmdletRecordList[i] = null;
                            }
                            break;

                        case "DeviceImplemented":
                            object result = null;
                            // Calls a public instance method named "Extend" followed by the
                            // parameter name on the derived cmdlet. Its result must be enumerable,
                            // and each element becomes one copy of the record.
                            MethodInfo theMethod = GetType().GetMethod("Extend" + parameterMetadata.Name);
                            // The argument is always read from the original record, so every
                            // existing copy is extended with the same method result.
                            object[] args = { cmdletRecord.Parameters[parameterMetadata.Name] };
                            result = theMethod.Invoke(this, args);
                            CmdletRecord tempCmdletRecord = null;
                            if (finalCmdletRecordList.Count == 0)
                            {
                                // The parameter is removed before copying. Each copy then receives
                                // one element of the result under the same key.
                                cmdletRecord.Parameters.Remove(parameterMetadata.Name);
                                foreach (var tempExtensibleValue in (IEnumerable)result)
                                {
                                    tempCmdletRecord = cmdletRecord.DeepCopy();
                                    tempCmdletRecord.Parameters[parameterMetadata.Name] = tempExtensibleValue;
                                    finalCmdletRecordList.Add(tempCmdletRecord);
                                }
                                break;
                            }
                            finalCmdletRecordList[i].Parameters.Remove(parameterMetadata.Name);
                            foreach (var tempExtensibleValue in (IEnumerable)result)
                            {
                                tempCmdletRecord = finalCmdletRecordList[i].DeepCopy();
                                tempCmdletRecord.Parameters[parameterMetadata.Name] = tempExtensibleValue;
                                lstCmdletRecord.Add(tempCmdletRecord);
                            }
                            finalCmdletRecordList[i] = null;
                            break;
                    }
                }

                if (lstCmdletRecord.Count != 0)
                {
                    finalCmdletRecordList = lstCmdletRecord.DeepCopy();
                    lstCmdletRecord.Clear();
                }
                // The next parameter loops over every record produced so far.
                listCount = finalCmdletRecordList.Count;
            }
        }

        /// <summary>
        /// Runs only if the metadata declares some extensible parameter. Each record with
        /// extensible values is replaced in place by its expansion, other records are kept as they
        /// are, and the original order is preserved.
        /// </summary>
        private void ExtendCmdletRecordList()
        {
            if (GetExtensibleParameter().Count > 0)
            {
                List<CmdletRecord> lstCmdletRecord = new List<CmdletRecord>();
                List<CmdletRecord> finalCmdletRecordList = new List<CmdletRecord>();
                foreach (CmdletRecord clrRecord in CmdletRecordList)
                {
                    if (GetExtensibleParameter(clrRecord).Count > 0)
                    {
                        ProcessValueExtensibileType(clrRecord, GetExtensibleParameter(clrRecord), ref lstCmdletRecord);
                        // lstCmdletRecord is reused for every record, so a copy is appended before
                        // it is cleared for the next one.
                        finalCmdletRecordList = finalCmdletRecordList.Concat(lstCmdletRecord.DeepCopy()).ToList();
                        lstCmdletRecord.Clear();
                    }
                    else
                    {
                        finalCmdletRecordList.Add(clrRecord);
                    }
                }
                CmdletRecordList = finalCmdletRecordList;
            }
        }

        /// <summary>
        /// Runs the hooks for the confirmed records: ValidateCommand on the whole list,
        /// BeginCommand, ProcessCommand for each record (in parallel when the metadata allows it
        /// and there are several records), then EndCommand. It fills the records and does not write
        /// their output.
        /// </summary>
        private void ProcessCmdletRecord()
        {
            Tuple<bool, dynamic> baseValidityCheck = ValidateCommand(CmdletRecordList);

            // When the whole-list check fails, Item2 is written as output and no record is
            // processed. EndProcessing then still runs its output loop over the unprocessed
            // records.
            if (!baseValidityCheck.Item1)
            {
                WriteGlobalInformation();
                WriteObject(baseValidityCheck.Item2);
                return;
            }

            BeginCommand(CmdletRecordList);

            // BeginCommand signals a stop by adding to Error. haltProcessing then skips the
            // per-record output in EndProcessing.
            if (Error.Count > 0)
            {
                WriteGlobalInformation();
                haltProcessing = true;
                return;
            }

            WriteGlobalInformation();


            if (cmdletMetadata.MultiThreadSupport && CmdletRecordList.Count > 1)
            {
                // For example, 8 records on 16 processors keep the limit at 64 and use min(8, 64)
                // = 8 threads. On 100 processors, the limit becomes 100.
                if (maxThreadLimit < Environment.ProcessorCount)
                {
                    maxThreadLimit = Environment.ProcessorCount;
                }
                int numberOfAvaialbleThreads = Math.Min(CmdletRecordList.Count, maxThreadLimit);
                // These ThreadPool settings apply to the whole process, not just to this cmdlet.
                System.Threading.ThreadPool.SetMinThreads(numberOfAvaialbleThreads, numberOfAvaialbleThreads);
                System.Threading.ThreadPool.SetMaxThreads(maxThreadLimit, maxThreadLimit);
                Logger.LogMessage(UtilHelper.FormatMessage(string.Format(FrameworkResourceStringHandler.GetString("MSG_MULTI_THREAD_EXECUTION"), CmdletRecordList.Count, numberOfAvaialbleThreads), cmdletMetadata), Logger.Level.INFO);
                WriteVerbose(UtilHelper.FormatMessage(string.Format(FrameworkResourceStringHandler.GetString("MSG_MULTI_THREAD_EXECUTION"), CmdletRecordList.Count, numberOfAvaialbleThreads), cmdletMetadata));

                bool isVerbose = false;
                // Only an explicit -Verbose switch selects the progress path, and a verbose
                // preference variable alone does not.
                if (MyInvocation.BoundParameters.ContainsKey("Verbose") && (SwitchParameter)(MyInvocation.BoundParameters["Verbose"]) == true)
                {
                    isVerbose = true;
                }


                if (isVerbose)
                {
                    var recordCount = CmdletRecordList.Count();
                    // The percentage shown goes up by the integer share plus one, and the stored
                    // value then steps back by one. With 3 records the increment is 33, so the bar
                    // shows 34, 67 and 100.
                    int increment = 100 / recordCount;
                    string activity = string.Format(FrameworkResourceStringHandler.GetString("MSG_PROGRESS_RECORD_ACTIVITY_PROCESSING"), cmdletMetadata.CmdletName);
                    string statusDescription = string.Format(FrameworkResourceStringHandler.GetString("MSG_PROGRESS_RECORD_STATUS_DESCRIPTION"), 0);
                    ProgressRecord progressRecord = new ProgressRecord(1, activity, statusDescription);
                    WriteProgress(progressRecord);

                    // The producer runs on a pool thread, so that this pipeline thread stays free
                    // to call WriteProgress, which only the pipeline thread may do.
                    Task producerTask = Task.Run(() =>
                    {
                        NonBlockingProducer(CmdletRecordList);
                    });                   

                    // Polls without blocking until the producer calls CompleteAdding. Each record
                    // adds its signal even if ProcessCommand throws.
                    while (!(numberCollection.IsCompleted))
                    {
                        int temp = 0;
                        if (numberCollection.TryTake(out temp))
                        {
                            progressRecord.PercentComplete = Math.Min(progressRecord.PercentComplete + increment + 1, 100);
                            progressRecord.StatusDescription = string.Format(FrameworkResourceStringHandler.GetString("MSG_PROGRESS_RECORD_STATUS_DESCRIPTION"), progressRecord.PercentComplete);
                            WriteProgress(progressRecord);
                            progressRecord.PercentComplete -= 1;
                        }
                        Thread.SpinWait(1000);
                    }
                    // Waiting on the producer makes its exceptions surface here, after all record
                    // tasks have finished.
                    producerTask.Wait();
                    if (progressRecord.PercentComplete < 100)
                    {
                        progressRecord.PercentComplete = 100;
                        progressRecord.StatusDescription = string.Format(FrameworkResourceStringHandler.GetString("MSG_PROGRESS_RECORD_STATUS_DESCRIPTION"), progressRecord.PercentComplete);
                    }
                }
                else
                {
                    List<Task> tasks = new List<Task>();
                    for (int index = 0; index < CmdletRecordList.Count; index++)
                    {
                        var i = index;
                        // i is copied inside the loop, so each task captures its own index rather
                        // than the shared loop variable.
                        tasks.Add(Task.Factory.StartNew(() => ProcessCommand(CmdletRecordList[i])));
                    }

                    // The base ProcessCommand catches its own exceptions. An override that throws
                    // makes WaitAll throw an AggregateException, which EndProcessing reports.
                    Task.WaitAll(tasks.ToArray());

                    tasks.ForEach(task =>
                    {
                        task.Dispose();
                    });                   
                }
            }
            else
            {
                Logger.LogMessage(UtilHelper.FormatMessage(string.Format(FrameworkResourceStringHandler.GetString("MSG_SERIAL_EXECUTION"), CmdletRecordList.Count), cmdletMetadata), Logger.Level.INFO);
                WriteVerbose(UtilHelper.FormatMessage(string.Format(FrameworkResourceStringHandler.GetString("MSG_SERIAL_EXECUTION"), CmdletRecordList.Count), cmdletMetadata));
                // Serial execution runs the records in list order on the pipeline thread.
                CmdletRecordList.ForEach(cmdletRecord => ProcessCommand(cmdletRecord));
            }

            // EndCommand sees the whole list after every record has finished, on both the serial
            // path and the parallel path.
            EndCommand(CmdletRecordList);
        }

        /// <summary>
        /// Starts one task per record and signals numberCollection as each one ends. The parameter
        /// hides the property of the same name, but both refer to the same list.
        /// </summary>
        private void NonBlockingProducer(List<CmdletRecord> CmdletRecordList)
        {

            List<Task> tasks = new List<Task>();
            for (int index = 0; index < CmdletRecordList.Count; index++)
            {
                var i = index;
                tasks.Add(Task.Factory.StartNew(() =>
                {
                    try
                    {
                        ProcessCommand(CmdletRecordList[i]);
                    }
                    finally
                    {
                        // The signal is added in finally, so a record that throws still advances
                        // the count.
                        numberCollection.Add(1);
                    }
                })
                );
            }

            try
            {
                Task.WaitAll(tasks.ToArray());
            }
            finally
            {
                // CompleteAdding sits in finally so the consumer loop always ends, even when
                // WaitAll throws. After this call, numberCollection cannot accept new items.
                numberCollection.CompleteAdding();
            }

            tasks.ForEach(task =>
            {
                task.Dispose();
            });            
        }

        /// <summary>
        /// Writes verbose, warning, debug and error messages in that order, then clears all four
        /// lists, so a second call in the same run does not repeat anything.
        /// </summary>
        private void WriteGlobalInformation()
        {
            Verbose.ForEach(verboseText => WriteVerbose(verboseText));
            Warning.ForEach(warningText => WriteWarning(warningText));
            Debug.ForEach(debugText => WriteDebug(debugText));
            Error.ForEach(errorRecord => WriteError(errorRecord));
            ClearDebugVerboseWarningErrorList();
        }

        private void ClearDebugVerboseWarningErrorList()
        {
            Debug.Clear();
            Verbose.Clear();
            Warning.Clear();
            Error.Clear();
        }

        #endregion


        #region Overridable Methods

        /// <summary>
        /// The default does nothing. It also runs for the throwaway instance that
        /// GetParameterDefaultValue constructs.
        /// </summary>
        protected virtual void Initialize(ControlExecutionFlow executionFlow)
        {
            return;
        }

        /// <summary>
        /// Item1 false stops processing before BeginCommand, and Item2 is written as the command's
        /// output. The default accepts every list.
        /// </summary>
        protected virtual Tuple<bool, dynamic> ValidateCommand(List<CmdletRecord> lstCmdletRecord)
        {
            return new Tuple<bool, dynamic>(true, null);
        }

        /// <summary>
        /// Runs once before any ProcessCommand. Adding to Error halts the run after those errors
        /// are written.
        /// </summary>
        protected virtual void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            return;
        }

        /// <summary>
        /// Can run on several pool threads at once, so it records its results on the record it is
        /// given. Each stage feeds the Response to the next, and Status is checked after every
        /// stage, so any stage can stop the record by setting Status to Error.
        /// </summary>
        protected virtual void ProcessCommand(CmdletRecord cmdletRecord)
        {
            try
            {
                Tuple<bool, dynamic> recordValidityCheck = ValidateCmdletRecord(cmdletRecord);

                if (cmdletRecord.Status == CmdletRecordStatus.Error)
                {
                    return;
                }

                // A failed per-record check stores Item2 as the Response and skips all
                // communication for that record.
                if (!recordValidityCheck.Item1)
                {
                    cmdletRecord.Response = recordValidityCheck.Item2;
                    return;
                }

                // A new factory instance is obtained for each record. ValidateCommunicationFactory
                // has already confirmed the type exists and implements ICommunicationFactory.
                object CommunicationFactory = UtilHelper.GetInstance("DRARORO.Framework.Communication.CommunicationFactory");
                var CommunicationFactoryTemp = CommunicationFactory as ICommunicationFactory;
                ICommunicationModel communicationModel = CommunicationFactoryTemp.GetCommunicationModel(cmdletRecord);

                if (cmdletRecord.Status == CmdletRecordStatus.Error)
                {
                    return;
                }

                if (communicationModel != null)
                {
                    Tuple<bool, dynamic> responseValidityCheck = communicationModel.ValidateRecord(cmdletRecord);

                    if (cmdletRecord.Status == CmdletRecordStatus.Error)
                    {
                        return;
                    }

                    if (!responseValidityCheck.Item1)
                    {
                        cmdletRecord.Response = responseValidityCheck.Item2;
                        return;
                    }

                    // BuildCommand's result becomes the Response, which SendCommand then receives
                    // as its input.
                    cmdletRecord.Response = communicationModel.BuildCommand(cmdletRecord);

                    if (cmdletRecord.Status == CmdletRecordStatus.Error)
                    {
                        return;
                    }

                    // ContinueCommunicationModelProcessing lets an earlier stage skip sending and
                    // response processing while keeping the current Response.
                    if (cmdletRecord.ContinueCommunicationModelProcessing)
                    {
                        cmdletRecord.Response = communicationModel.SendCommand(cmdletRecord.Response);

                        if (cmdletRecord.Status == CmdletRecordStatus.Error)
                        {
                            return;
                        }
                    }

                    if (cmdletRecord.ContinueCommunicationModelProcessing)
                    {
                        cmdletRecord.Response = communicationModel.ProcessResponse(cmdletRecord.Response);

                        if (cmdletRecord.Status == CmdletRecordStatus.Error)
                        {
                            return;
                        }
                    }

                    // ProcessOutput runs only while ContinueProcessingOutput is set. Its return
                    // value replaces the Response.
                    if (cmdletRecord.ContinueProcessingOutput)
                    {
                        cmdletRecord.Response = ProcessOutput(cmdletRecord, cmdletRecord.Response);
                    }
                }
                else
                {
                    // A factory that returns no model gives the record a status name that
                    // GetStandardErrorMessage maps to a not-implemented error.
                    cmdletRecord.StatusMessage = CustomException.ICommunicationModelNotImplementedException.ToString();
                    GetStandardErrorMessage(cmdletRecord);
                }
            }
            catch (Exception exception)
            {
                // Exceptions stay on the record as OperationStopped errors instead of escaping, so
                // one failing record does not stop the others.
                cmdletRecord.Error.Add(new ErrorRecord(exception, null, ErrorCategory.OperationStopped, null));
            }
        }

        /// <summary>
        /// Item1 false turns Item2 into the record's Response without contacting the device. The
        /// default accepts every record.
        /// </summary>
        protected virtual Tuple<bool, dynamic> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            return new Tuple<bool, dynamic>(true, null);
        }

        /// <summary>
        /// Receives the Response after ProcessResponse and returns the value to write. The default
        /// returns it unchanged.
        /// </summary>
        protected virtual dynamic ProcessOutput(CmdletRecord cmdletRecord, dynamic output)
        {
            return output;
        }

        /// <summary>
        /// Runs once after every record has been processed. It is not reached when ValidateCommand
        /// fails or BeginCommand leaves errors.
        /// </summary>
        protected virtual void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            return;
        }
        #endregion 
    }
}
