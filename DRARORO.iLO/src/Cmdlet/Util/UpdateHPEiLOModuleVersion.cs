using System;
using System.Management.Automation;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml.Linq;
using System.IO;
using DRARORO.Framework.Core;
using System.Net;

namespace DRARORO.iLO.Cmdlet.Util
{
    /// <summary>
    /// This cmdlet checks if newer version is available at the module download page and prompts user for downloads.
    /// </summary>
    [Cmdlet(VerbsData.Update, "HPEiLOModuleVersion")]
    public class UpdateHPEiLOModuleVersion : PSCmdlet
    {
        /// <summary>
        /// Powershell script to get the module information (PowerShell is using 64 bit)
        /// </summary>
        private const string psScriptToGetModuleInfo = @"Get-Module -Name ""JalbeVio""";
        
        /// <summary>
        /// Powershell script to get the module information (PowerShell is using 32 bit)
        /// </summary>
        private const string psScriptToGetModuleInfoFromListAvailable = @"Get-Module -ListAvailable | ? { $_.Name -eq ""JalbeVio"" }";

        /// <summary>
        /// File name that contains module content locations, for both 32 and 64 bit
        /// </summary>
        private const string moduleInfoFileName = "JalbeVio_{0}_ModuleInfo.xml";

        /// <summary>
        /// module definition file name
        /// </summary>
        private const string moduleDefinitionFileName = "JalbeVio.psd1";

        /// <summary>
        /// URL for downloading latest version of the module
        /// </summary>
        private const string moduleDownloadURL = @"http://www.vendor.example/servers/powershell";

        /// <summary>
        /// This method implements the processing performed by this command.
        /// </summary>
        protected override void ProcessRecord()
        {
            //Getting current bitness of this module 
            Collection<PSObject> results = InvokeCommand.InvokeScript(psScriptToGetModuleInfo);
            // Get-Module without -ListAvailable only returns modules loaded in this session; when
            // that is empty, the installed copies on the module path are searched instead.
            if (results == null || results.Count == 0)
            {
                results = InvokeCommand.InvokeScript(psScriptToGetModuleInfoFromListAvailable);
            }
            // Throws if neither query found the module; the first match wins when several versions
            // are installed.
            PSObject processModuleInfo = results[0];

            //Determine module details
            string moduleBase = Path.GetDirectoryName((((PSMemberInfo)(processModuleInfo.Properties["Path"])).Value).ToString());
            string moduleGUID = (((PSMemberInfo)(processModuleInfo.Properties["Guid"])).Value).ToString();
            // The manifest name carries the module GUID, e.g. a GUID of "abc" gives
            // "JalbeVio_abc_ModuleInfo.xml"; the same name is then looked up at the published
            // location.
            string refURLFileName = string.Format(moduleInfoFileName, moduleGUID);
            string moduleContentURI = string.Empty;
            Version currentModuleVersion = new Version("1.0.0.0");

            //Load version for installed module
            try
            {
                var moduleInfoDoc = System.Xml.Linq.XDocument.Load(Path.Combine(moduleBase, refURLFileName));
                // Only top-level ModuleInfo elements are read; with several, the last one's values
                // are kept.
                foreach (var module in moduleInfoDoc.Elements("ModuleInfo"))
                {
                    moduleContentURI = module.Element("ModuleContentURI").Value;
                    // If the Version text does not parse, TryParse sets the value to null and the
                    // comparison later treats the installed version as older than any parsed one.
                    Version.TryParse(module.Element("Version").Value, out currentModuleVersion);
                };

                //Making a request to get current mapping
                string effectiveModuleContentURI = string.Empty;
                var moduleURIResponse = (HttpWebRequest)WebRequest.Create(moduleContentURI);
                moduleURIResponse.Method = "GET";
                // The body is not read; the request only serves to follow redirects so that
                // Address holds the final location.
                HttpWebResponse response = (HttpWebResponse)moduleURIResponse.GetResponse();
                response.Close();
                // Address is the URI after redirects, which is where the published manifest is
                // loaded from.
                effectiveModuleContentURI = moduleURIResponse.Address.OriginalString;

                if (effectiveModuleContentURI == string.Empty)
                {
                    throw new System.NullReferenceException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_LATEST_MODULE_AVAILABLE"), "JalbeVio"));
                }
                else
                {
                    var latestModuleVersion = new Version("1.0.0.0");
                    try
                    {
                        // Path.Combine joins with a backslash, so the manifest location is built
                        // from the redirected address plus the GUID file name.
                        moduleInfoDoc = System.Xml.Linq.XDocument.Load(Path.Combine(effectiveModuleContentURI, refURLFileName));
                    }
                    catch
                    {
                        // Any load failure is reported as the same "latest module" error message.
                        throw new System.NullReferenceException(string.Format(FrameworkResourceStringHandler.GetString("MSG_ERROR_LATEST_MODULE_AVAILABLE"), "JalbeVio"));
                    }
                    foreach (var module in moduleInfoDoc.Elements("ModuleInfo"))
                    {
                        moduleContentURI = module.Element("ModuleContentURI").Value;
                        Version.TryParse(module.Element("Version").Value, out latestModuleVersion);
                    };

                    //Determine if new version of the module is available
                    if (latestModuleVersion > currentModuleVersion)
                    {
                        // The localized prompt text is embedded inside double quotes, so a double
                        // quote in it would end the string early.
                        string command = @"Read-Host """ + string.Format(FrameworkResourceStringHandler.GetString("MSG_OLD_MODULE_VERSION"), "JalbeVio", moduleDownloadURL) + @"""";
                        Collection<PSObject> tempResults = InvokeCommand.InvokeScript(command);
                        // Only "yes" or "y" in any case opens the download page; any other answer
                        // does nothing.
                        string yesnoResult = tempResults[0].BaseObject.ToString();
                        if (yesnoResult.Equals("yes", System.StringComparison.OrdinalIgnoreCase) || yesnoResult.Equals("y", System.StringComparison.OrdinalIgnoreCase))
                        {
                            System.Diagnostics.Process.Start(moduleDownloadURL);
                        }
                    }
                    else
                    {
                        string msg = string.Format(FrameworkResourceStringHandler.GetString("MSG_LATEST_MODULE_VERSION"), currentModuleVersion);
                        WriteObject(msg);
                    }
                    WriteVerbose("Errors-0, Warnings-0, Total-1");
                }
            }
            catch(System.Exception ex)
            {
                // Every failure, including a missing module or a network error, becomes a
                // non-terminating error.
                WriteError(new ErrorRecord(ex, null, ErrorCategory.InvalidOperation, null));
                WriteVerbose("Errors-1, Warnings-0, Total-1");
            }
        }
        
    }
   
}
