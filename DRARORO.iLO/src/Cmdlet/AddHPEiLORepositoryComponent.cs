using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Text.RegularExpressions;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary> 
    /// Performs the AddHPEiLORepositoryComponent operation on DRARORO ilO. 
    /// </summary>
    /// <remarks>
    /// 
    /// <para>For ilO connected via RIBCL feature the connection type should be specified as 
    /// rid_connect(http://ilo_IPaddress:443) and for containerized Redfish application the connection type
    /// should be rest_connect(http://redfish_Service_IPAddress:8081). Other connection types will not be supported. 
    /// </para>
    /// 
    /// <para>This cmdlet is not supported by Gen8 iLO4 servers.</para> 
    /// 
    /// </remarks>
    /// <example>
    /// <code> $Response = Connect-HPEiLO -IP 203.0.113.10 -Username Username -Password Password</code>
    /// <para>Using the response from the above example, uploads firmware or software from HTTP share to iLO.</para>
    /// <code>Add-HPEiLORepositoryComponent -Connection $Response  -Location http://203.0.113.30/ilo4_250.bin</code>
    /// <para>This example does the following:</para>
    /// <para>1. -Connection, accepts the iLO object on which the command is being executed.</para>
    /// <para>2. -Location, Firmware or Software file Http URI to perform the iLO update action.</para>
    /// <summary>
    ///
    /// <para>Using the response from the first example, uploads firmware or software from HTTP share to iLO with signature file.</para>
    /// <code>Add-HPEiLORepositoryComponent -Connection $Response -Location http://203.0.113.30/ilo4_250.bin -CompSigLocation http://203.0.113.30/ilo4_250.compsig</code>
    /// <para>This example does the following:</para>
    /// <para>1. -Connection, accepts the iLO object on which the command is being executed.</para>
    /// <para>2. -Location, Firmware or Software file Http URI to perform the iLO update action.</para>
    /// <para>3. -CompSigLocation, Signature file Http URI to perform the iLO update action.</para>
    /// <summary>
    ///
    /// <para>Using the response from the first example, uploads firmware or software from client to iLO.</para>
    /// <code>Add-HPEiLORepositoryComponent -Connection $Response -Location C:\iLOUpdateFileLocation\ilo4_250.bin</code>
    /// <para>This example does the following:</para>
    /// <para>1. -Connection, accepts the iLO object on which the command is being executed.</para>
    /// <para>2. -Location, Firmware or Software file Client file path to perform the iLO update action.</para>
    /// <summary>
    ///
    /// <para>Using the response from the first example, uploads firmware or software from client to iLO with signature file.</para>
    /// <code>Add-HPEiLORepositoryComponent -Connection $Response -Location C:\iLOUpdateFileLocation\ilo4_250.bin -CompSigLocation C:\iLOUpdateFileLocation\ilo4_250.compsig</code>
    /// <para>This example does the following:</para>
    /// <para>1. -Connection, accepts the iLO object on which the command is being executed.</para>
    /// <para>2. -Location, Firmware or Software file Client file path to perform the iLO update action.</para>
    /// <para>3. -CompSigLocation, Signature file Client file path to perform the iLO update action.</para> 
    /// <summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    [Cmdlet(VerbsCommon.Add, "HPEiLORepositoryComponent", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class AddHPEiLORepositoryComponent : CmdletBase

    {
        // Local component files are split into chunks of this size, and each chunk needs its own
        // signature file. For example, a 70 MB file gives ceil(70 / 32) = 3 chunks, while a file
        // of exactly 32 MB gives 1 chunk.
        private const int m_MaxFileSize = 32 * 1024 * 1024; // Maximum file size 32 MB

        // Split signature files must be named like name_partN.compsig, where N is the 1-based
        // chunk number used to order them.
        private const string CompSigFileRegexPattern = "\\w+_part\\d+.compsig"; 

        // The component file name may contain only letters, digits, hyphen, dot and underscore.
        // Spaces and any other characters are rejected before upload.
        private const string FileNameRegex = "^[A-Za-z0-9-._]+$";

        private Connection[] m_Connection;
        private string[] m_Location;
        private string[][] m_CompSigLocation;
        private bool m_TPMEnabled;
        private bool m_UpdateTarget;
        private string[] m_UpdateRecoverySet;
        private uint[] m_UploadTimeout = new uint[] { 180 };
        private string m_OutputType = "Object";
        private bool m_Force;
        // Component files with these extensions cannot be added without a CompSigLocation entry.
        private List<string> m_FileExtWithCompSig = new List<string>() { ".exe", ".rpm", ".zip" };

        private SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// Accepts the HPEiLO Connection objects on which this command needs to be executed. Multiple iLO Connections are 
        /// accepted from the pipeline.
        /// </summary>
        /// <remarks>Connection is an object of type [PSCustomObject] which holds the information of a iLO device or server.
        /// Refer to help for Connect-HPEiLO cmdlet to get the complete list of values that Connection object can hold. 
        /// This parameter can be accepted from the pipeline.
        ///
        /// For RIBCL connections, the execution time increases linearly as the number of target servers increase.
        /// </remarks>
        /// <example>Multiple iLO Connections are sent through the PowerShell pipeline. For more information about the example, type Get-Help &lt;cmdlet-name&gt; -Examples or 
        /// Get-Help &lt;cmdlet-name&gt; -Detailed or Get-Help &lt;cmdlet-name&gt; -Full.
        /// For parameter information, type Get-Help AddHPEiLORepositoryComponent -Parameter Connection.
        /// <code> $Response_IP1 = Connect-HPEiLO -IP 203.0.113.10 -Username Username -Password Password
        ///$Response_IP2 = Connect-HPEiLO -IP 203.0.113.20 -Username Username -Password Password
        ///$Response_IP1, $Response_IP2 | Add-HPEiLORepositoryComponent -Location "C:\imagesrc\ilo4_180.bin"</code>
        /// If $Response objects have values, [$IP_1,$IP_2] then the command will be executed on iLOs of both IP_1 and IP_2.
        /// </example>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// Contains the path or web URL for the location of the iLO update file. This is a string array and the number 
        /// of Location strings must match 1 to 1 with the CompSigLocation parameter in each target connection.
        /// An array of single Location strings is accepted and will apply the same Location to all targets in that case.
        /// </summary>
        /// <example>
        /// For parameter information, type Get-Help AddHPEiLORepositoryComponent -Parameter Location.
        ///PS C:\>Add-HPEiLORepositoryComponent -Location "http:\\FileLocation\textfile.bin" -CompSigLocation "http:\\FileLocation\textfile.compsig"
        ///Updates iLO with an update file hosted on a HTTP url with matching .compsig signature file.
        ///.</example>
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        /// <summary>
        /// Contains the path or web URL for the location of the iLO signature file. This is a matrix of string 
        /// arrays and the number of Location strings and number of CompSigLocation strings must match each target
        /// in the Connection array. 
        /// If not specified the update operation will fail if the update image requires a signature file for the 
        /// firmware type being updated.
        /// An array of single CompSigLocation strings is accepted and will apply the same signature file(s) to all targets in that case.
        /// </summary>
        /// <example>
        /// For parameter information, type Get-Help AddHPEiLORepositoryComponent -Parameter CompSigLocation.
        ///PS C:\>Add-HPEiLORepositoryComponent -Location "http:\\FileLocation\textfile.bin" -CompSigLocation "http:\\FileLocation\textfile.compsig"
        ///Updates iLO with an update file hosted on a HTTP url with matching .compsig signature file.
        ///.</example>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[][] CompSigLocation
        {
            get { return m_CompSigLocation; }
            set { m_CompSigLocation = value; }
        }

        /// <summary>
        /// Set to true if iLO is expected to be TPM enabled. By default this switch is disabled, indicating that the iLO is expected not to be TPM enabled.
        /// In RIBCL connection mode this must not be specified.
        /// </summary>
        /// <example>Performs an update operation on iLO file from the specified URL when iLO is in TPM enabled. 
        /// For more information about the example, type Get-Help &lt;cmdlet-name&gt; -Examples or 
        /// Get-Help &lt;cmdlet-name&gt; -Detailed or Get-Help &lt;cmdlet-name&gt; -Full.
        /// For parameter information, type Get-Help AddHPEiLORepositoryComponent -Parameter TPMEnabled.
        /// <code>Add-HPEiLORepositoryComponent -Location "http:\\FileLocation\textfile.bin" -CompSigLocation "http:\\FileLocation\textfile.compsig" -TPMEnabled</code>
        ///</example>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter TPMEnabled
        {
            get { return m_TPMEnabled; }
            set { m_TPMEnabled = value; }
        }

        /// <summary>
        /// Set to true if iLO reposistory should also be updated. 
        /// In RIBCL connection mode this must not be specified.
        /// </summary>
        /// <example>Performs an update operation on iLO file from the specified URL. 
        /// For more information about the example, type Get-Help &lt;cmdlet-name&gt; -Examples or 
        /// Get-Help &lt;cmdlet-name&gt; -Detailed or Get-Help &lt;cmdlet-name&gt; -Full.
        /// For parameter information, type Get-Help AddHPEiLORepositoryComponent -Parameter UpdateTarget.
        /// <code>Add-HPEiLORepositoryComponent -Location "http:\\FileLocation\textfile.bin" -UpdateTarget</code>
        ///</example>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter UpdateTarget
        {
            get { return m_UpdateTarget; }
            set { m_UpdateTarget = value; }
        }

        /// <summary>
        /// If target is Software Recovery Set, this indicates in an array whether to update iLO recovery sets and to which extent.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        public string[] UpdateRecoverySet
        {
            get { return m_UpdateRecoverySet; }
            set { m_UpdateRecoverySet = value; }
        }

        /// <summary>
        /// Specifies the total timeout for the overall cmdlet operation. The operation will be abandoned once this time has elapsed.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Timeout can be specified by an Integer specifying the total number of whole seconds allowed, or a timespan where the timeout is inferred from a timespan like '1m' (60 seconds), '5200ms', '0.00:15:00' (15 minutes)
        /// or other timespan-parseable value. 
        /// </para>
        /// </remarks>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateRange(120, 1800)]
        [ValidateNotNullOrEmpty]
        public uint[] UploadTimeout
        {
            get
            {
                return m_UploadTimeout;
            }
            set
            {
                m_UploadTimeout = value;
            }
        }

        /// <summary>
        /// Input type of the response.
        /// The default input type is Object.
        /// </summary>
        /// <example> Performs an update operation on iLO file from the specified URL in raw data format. For more information about the example, type Get-Help &lt;cmdlet-name&gt; -Examples or
        /// Get-Help &lt;cmdlet-name&gt; -Detailed or Get-Help &lt;cmdlet-name&gt; -Full.
        /// <code> Add-HPEiLORepositoryComponent -Location "http:\\FileLocation\textfile.bin" -CompSigLocation "http:\\FileLocation\textfile.compsig" -OutputType RawResponse</code>
        /// Performs an iLO update action using raw response from server.
        /// For parameter information, type Get-Help AddHPEiLORepositoryComponent -Parameter OutputType.
        /// </example>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        /// <summary>
        /// This parameter allows performing operation without prompting for confirmation.
        /// </summary>
        /// <example>Force parameter is configured by default in global level scope and
        /// provided scope of local parameter value which will override the global paramete scope.</example>

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        /// <summary>
        /// The BeginCommand code consolidates the URI and the BMC credentials, establishes connection and
        /// gets the Connection object to deal with the remote BMC.
        /// </summary>
        /// <param name="lstCmdletRecord">
        /// Accepts the CmdletRecord list which holds the information of the BMC to establish the connection.
        /// This will be in the input format of the provider.
        /// </param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Both warnings are queued once per invocation, before any record is validated.
            Warning.Add(ResourceStringHandler.GetString("MSG_WARNING_ADD_REPOSITORY_COMPONENT"));
            Warning.Add(ResourceStringHandler.GetString("MSG_WARNING_UPDATE_PROGRESS"));

            // This pairs with ResetSecurityProtocol in EndCommand, which must use this same
            // instance.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// The ValidateCmdletRecord method will validate the CmdletRecord object.
        /// The CmdletRecord object should be validated as per the CmdletRecord definition.
        /// </summary>
        /// <param name="cmdletRecord">
        /// Holds the information of the individual item to be process against the Connection
        /// The CmdletRecord object should be processed as per the operation to be achieved.
        /// </param>
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            Tuple<bool, object> result = null;

            // Only Redfish connections get parameter validation. RIBCL records pass without any
            // checks, and any other connection type leaves the result null.
            switch (connection.ConnectionType)
            {
                case CommunicationProtocolType.Redfish:
                    // The UpdateRepository flag is forced on for every Redfish record before
                    // validation, so the component is always added to the repository.
                    cmdletRecord.Parameters.Add(CmdletParameter.AddRepositoryComponent.UpdateRepository.ToString(), true);
                    result = ValidateParameterValues(cmdletRecord);
                    break;

                case CommunicationProtocolType.RIBCL:
                    result = new Tuple<bool, object>(true, null);
                    break;
            }

            return result;
        }

        private Tuple<bool, object> ValidateParameterValues(CmdletRecord cmdletRecord)
        {
            //validate file locations and existance            
            var fileLocation = cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.Location.ToString()].ToString();
            var connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            var isAbsoluteUri = Uri.IsWellFormedUriString(fileLocation, UriKind.Absolute);
            string fileName = string.Empty;
            if (isAbsoluteUri)
            {
                Uri absoluteUri = new Uri(fileLocation);
                fileName = Path.GetFileName(absoluteUri.LocalPath);
            }
            else
            {
                // A local path must exist before its name is checked, so a missing file is
                // reported as an invalid location.
                if (!File.Exists(fileLocation))
                {
                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_LOCATION"));
                }

                fileName = Path.GetFileName(fileLocation);
            }

            Regex reg = new Regex(FileNameRegex);
            // The name check runs for both web and local locations, after the file name has been
            // extracted.
            if (!reg.IsMatch(fileName))
            {
                throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_ERROR_VALIDATE_PATTERN"), CmdletParameter.AddRepositoryComponent.Location.ToString(), fileName, FileNameRegex));
            }

            // The extension is taken from the raw location string, so for a URI it is whatever
            // follows the last dot in the string. If the extension is in the signature-required
            // list and no CompSigLocation was given, the record fails here.
            if (m_FileExtWithCompSig.Any<string>(x => x.Contains(Path.GetExtension(fileLocation))) && (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.AddRepositoryComponent.CompSigLocation.ToString())))
            {
                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_MISSING_COMP_SIG_FILE"));
            }

            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.AddRepositoryComponent.CompSigLocation.ToString()))
            {
                // From this point CompSigLocation is handled as a flat array of locations for this
                // one record.
                string[] compsigLoc = cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.CompSigLocation.ToString()] as string[];

                // The default of one chunk covers web locations, whose size is not read here.
                int totalChunks = 1;
                
                if (!isAbsoluteUri)
                {
                    // The file is opened only to read its length and is closed straight away. The
                    // same length rule decides how many signature files are expected.
                    using (FileStream stream = new FileStream(fileLocation, FileMode.Open, FileAccess.Read))
                    {
                        totalChunks = (int)Math.Ceiling((double)stream.Length / m_MaxFileSize);
                    }
                }
                else if ((isAbsoluteUri) && (compsigLoc.Length > 1))
                {
                    var statusInfo = new StatusInfo(StatusCategory.FeatureSupportability, ResourceStringHandler.GetString("MSG_FEATURE_NOT_SUPPORTED"), null);
                    ReturnStatus returnStatus = new ReturnStatus(connection.IP, connection.Hostname, statusInfo, StatusType.ERROR);

                    //Status will sent as false to stop the cmdlet execution for this connection since EXE will be downloaded multiple time.
                    return new Tuple<bool, object>(false, returnStatus);
                }
                // Every signature location must match the component's kind: all web locations or
                // all local paths. Local signature files must also exist on disk.
                foreach (string signatureFileLoc in compsigLoc)
                {
                    var absoluteUri = Uri.IsWellFormedUriString(signatureFileLoc, UriKind.Absolute);
                    if ((isAbsoluteUri && !absoluteUri) || (absoluteUri && !isAbsoluteUri))
                    {
                        throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_UPLOAD_VALUE_MISMATCH_ERROR"));
                    }
                    else if (!absoluteUri && !File.Exists(signatureFileLoc))
                    {
                        throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_LOCATION"));
                    }
                }
                
                // When there is only one chunk and the component is on the web, the array is
                // replaced by its first entry as a single string. Extra web entries never reach
                // this point, because the earlier branch returns first.
                if (totalChunks == 1)
                {
                    //Sent only the higher version compsig file name to device
                    if (isAbsoluteUri)
                    {
                        cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.CompSigLocation.ToString()] = compsigLoc[0];
                    }
                }

                // This call returns at once for a single chunk. For several chunks it checks and
                // reorders the signature list.
                ValidateMultipleCompSigFiles(cmdletRecord, compsigLoc, totalChunks);

            }
            return new Tuple<bool, object>(true, null);
        }

        #pragma warning disable 1502
        private void ValidateMultipleCompSigFiles(CmdletRecord cmdletRecord, string[] compSigLocation, int totalChunks)
        {
            // A single-chunk component needs no part numbering, so the record is left unchanged.
            if (totalChunks == 1)
            {
                return;
            }

            //Check whether the second dimension in the input is appropriate as per the split
            string[] sortedCompSigLocation = new string[compSigLocation.Length];
            int[] actualSortedOrder = new int[compSigLocation.Length];

            // The number of signature files must equal the chunk count exactly. For example, a 70
            // MB file needs 3 files.
            if (totalChunks != compSigLocation.Length)
            {
                throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_INCORRECT_COMPSIG_FILES"), totalChunks));
            }

            Regex reg = new Regex(CompSigFileRegexPattern);

            for (int index = 0; index < compSigLocation.Length; index++)
            {
                bool isAbsoluteUri = Uri.IsWellFormedUriString(compSigLocation[index], UriKind.Absolute);
                string fileName = string.Empty;
                if (isAbsoluteUri)
                {
                    Uri absoluteUri = new Uri(compSigLocation[index]);
                    fileName = Path.GetFileName(absoluteUri.LocalPath);
                }
                else
                {
                    fileName = Path.GetFileName(compSigLocation[index]);
                }

                // Each signature name must contain a "_partN.compsig" segment. Because the pattern
                // is not anchored, extra text around that segment is allowed.
                if (!reg.IsMatch(fileName))
                {
                    throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_ERROR_VALIDATE_PATTERN"), CmdletParameter.AddRepositoryComponent.CompSigLocation.ToString(), fileName, CompSigFileRegexPattern));
                }

                // The part number is the digits that follow "_part". For example,
                // "ilo_part2.compsig" gives 2, which becomes index 1 in the sorted array.
                Match match = Regex.Match(fileName, @"_part\d+");
                Match indexMatch = Regex.Match(match.Value, @"\d+");
                if (indexMatch.Success)
                {
                    actualSortedOrder[index] = indexMatch.Value.ToInt32();
                }

                // A part number larger than the file count fails with the pattern error. For
                // example, part4 among 3 files is rejected.
                if (actualSortedOrder[index] > compSigLocation.Length)
                {
                    throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_ERROR_VALIDATE_PATTERN"), CmdletParameter.AddRepositoryComponent.CompSigLocation.ToString(), fileName, CompSigFileRegexPattern));
                }

                //Sort the -CompSigLocation values as per file name
                if (actualSortedOrder[index] != (index + 1))
                {
                    sortedCompSigLocation[actualSortedOrder[index] - 1] = compSigLocation[index];
                }
                else
                {
                    sortedCompSigLocation[index] = compSigLocation[index];
                }
            }

            // This rejects repeated part numbers and repeated locations. Without it, two entries
            // marked part1 would overwrite one slot and leave another slot null.
            if ((actualSortedOrder.Distinct().Count() != compSigLocation.Count()) || (compSigLocation.Count() != compSigLocation.Distinct().Count()))
            {
                throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_DUPLICATE_ENTRY"), CmdletParameter.AddRepositoryComponent.CompSigLocation.ToString()));
            }

            //Update the cmdlet record with the sorted values
            cmdletRecord.Parameters[CmdletParameter.AddRepositoryComponent.CompSigLocation.ToString()] = sortedCompSigLocation;
        }
        #pragma warning restore 1502

        /// <summary>
        /// The EndCommand resets the security protocol settings.
        /// </summary>
        /// <param name="lstCmdletRecord">
        /// List of CmdletRecord processed by the cmdlet.
        /// </param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This restores the protocol setting from BeginCommand, using the instance created
            // there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
