using System;
using System.IO;
using System.Management.Automation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management;
using Microsoft.Win32;
using System.Globalization;
using System.Xml;
using System.Collections;
using DRARORO.Framework.Core;


namespace DRARORO.iLO.Cmdlet.Util
{
    /// <summary>
    /// This cmdlet gets the host OS version, Installed PowerShell version and iLO CMDLet version info along with .NET framework version
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOModuleVersion")]
    public class GetHPEiLOModuleVersion : PSCmdlet
    {
        #region powershell scripts
        /// <summary>
        /// The following PowerShell script gets the module information for JalbeVio
        /// </summary>
        private const string psScriptToGetModuleInfo = @"Get-Module -Name ""JalbeVio""";

        /// <summary>
        /// The following PowerShell script gets the module information for JalbeVio from the list of available modules
        /// </summary>
        private const string psScriptToGetModuleInfoFromListAvailable = @"Get-Module -ListAvailable | ? { $_.Name -eq ""JalbeVio"" }";

        /// <summary>
        /// The following PowerShell script gets the current UI Culture information
        /// </summary>
        private const string psScriptToGetUICultureInfo = @"Get-UICulture";

        /// <summary>
        /// The below HelpInfo file name contains the GUID of HPiLOCmdlets module. This GUID will be added before extension .xml.
        /// SAMPLE: JalbeVio_8b3a2f94-d557-4230-bde4-5a4608ba92e3_HelpInfo.xml
        /// </summary>
        private const string helpInfoFileName = @"JalbeVio_{0}_HelpInfo.xml";
        #endregion        

        /// <summary>
        /// The following PowerShell script gets the PowerShell version information
        /// </summary>
        private const string psScriptToGetPSVersion = "$PSVersionTable";

        /// <summary>
        /// The following WMI query gets the operating system information
        /// </summary>
        private const string psScriptToGetOSVersion = "SELECT * FROM Win32_OperatingSystem";

        /// <summary>
        /// The registry path that contains .NET Framework version information for version 4
        /// </summary>
        private const string dotNetFramework4RegistryPath = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\";

        /// <summary>
        /// The registry path that contains .NET Framework version information for versions 1.0 through 3.5
        /// </summary>
        private const string dotNetFramework1to3RegistryPath = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";

        /// <summary>
        /// Main method which displays all the required information
        /// </summary>
        protected override void ProcessRecord()
        {
            // Variables
            Collection<PSObject> outputObjectsModules;
            PSObject connectionInfo;

            // The loaded module is preferred; only if none is loaded are the installed modules
            // searched.
            outputObjectsModules = InvokeCommand.InvokeScript(psScriptToGetModuleInfo);
            if (outputObjectsModules == null || outputObjectsModules.Count == 0)
            {
                outputObjectsModules = InvokeCommand.InvokeScript(psScriptToGetModuleInfoFromListAvailable);
            }                

            ModuleInformation ilomoduleInfo = new ModuleInformation();

            //get CCG version which will be part of modules
            ilomoduleInfo.CCGVersion = FrameworkConstant.CCGVersion;

            // Only the first matching module is read; later ones, such as other installed
            // versions, are ignored.
            foreach (PSObject outputObjectsModule in outputObjectsModules)
            {
                if (outputObjectsModule.Members[ModuleVersion.Name.ToString()] != null)
                    ilomoduleInfo.Name = outputObjectsModule.Members[ModuleVersion.Name.ToString()].Value.ToString();
                if (outputObjectsModule.Members[ModuleVersion.Path.ToString()] != null)
                    ilomoduleInfo.Path = outputObjectsModule.Members[ModuleVersion.Path.ToString()].Value.ToString();
                if (outputObjectsModule.Members[ModuleVersion.Description.ToString()] != null)
                    ilomoduleInfo.Description = outputObjectsModule.Members[ModuleVersion.Description.ToString()].Value.ToString();
                if (outputObjectsModule.Members[ModuleVersion.GUID.ToString()] != null)
                    ilomoduleInfo.GUID = ((Guid)outputObjectsModule.Members[ModuleVersion.GUID.ToString()].Value).ToString();
                if (outputObjectsModule.Members[ModuleVersion.Version.ToString()] != null)
                {
                    ilomoduleInfo.Version = ((Version)outputObjectsModule.Members[ModuleVersion.Version.ToString()].Value).ToString();
                }
                break;
            }

            ilomoduleInfo.DotNetVersion = GetDotNetVersion();
            ilomoduleInfo.PSVersion = GetPSVersion();
            ilomoduleInfo.OSVersion = GetOSVersion();

            Collection<PSObject> uiCultureInfo = InvokeCommand.InvokeScript(psScriptToGetUICultureInfo);
            // The culture name is set only when exactly one culture object comes back with a Name
            // member.
            if (uiCultureInfo.Count == 1 && uiCultureInfo[0].Members[ModuleVersion.Name.ToString()] != null)
            {
                ilomoduleInfo.CurrentUICultureName = uiCultureInfo[0].Members[ModuleVersion.Name.ToString()].Value.ToString();
            }
            
            //Section to extract the UI information listing the available modules
            // Sample XML: 
            // <UICultureName>en-US</UICultureName>
            // <UICultureVersion>3.4.0.20</UICultureVersion>

            XmlDocument doc; // XMLDocument object
            XmlNodeList nodes; // All help info UICulture nodes

            try
            {
                // Path and GUID stay null when no module was found, so this test passes and the
                // null path makes the lookup throw, which the catch below ignores.
                if (ilomoduleInfo.Path != string.Empty && ilomoduleInfo.GUID != string.Empty)
                {
                    doc = new XmlDocument();
                    // A null resolver means no external entities or DTDs are fetched while the
                    // help file loads.
                    doc.XmlResolver = null;
                    // The help file sits beside the module file, named with the module GUID as in
                    // the sample above.
                    string strFilePath = Path.Combine(Path.GetDirectoryName(ilomoduleInfo.Path), string.Format(helpInfoFileName, ilomoduleInfo.GUID));

                    if (File.Exists(strFilePath))
                    {
                        doc.Load(strFilePath);

                        nodes = doc.GetElementsByTagName("UICulture");
                        foreach (XmlNode node in nodes)
                        {
                            connectionInfo = new PSObject();
                            // A UICulture node that lacks either child element throws here, which
                            // ends the loop quietly through the empty catch.
                            connectionInfo.Members.Add(new PSNoteProperty(ModuleVersion.UICultureName.ToString(), node[ModuleVersion.UICultureName.ToString()].InnerText));
                            connectionInfo.Members.Add(new PSNoteProperty(ModuleVersion.UICultureVersion.ToString(), node[ModuleVersion.UICultureVersion.ToString()].InnerText));
                            ilomoduleInfo.AvailableUICulture.Add(connectionInfo);
                            if (ilomoduleInfo.CurrentUICultureName == node[ModuleVersion.UICultureName.ToString()].InnerText)
                            {
                                ilomoduleInfo.CurrentUICultureVersion = node[ModuleVersion.UICultureVersion.ToString()].InnerText;
                            }
                        }
                    }                    
                }
            }
            catch
            {
                // UI culture information is optional
            }
            
                WriteObject(ilomoduleInfo);            
        }

        #region local methods
        /// <summary>
        /// This function gets the OS-related information like caption, CSD version, version etc
        /// </summary>
        /// <returns>A PSObject containing the OS Version information</returns>
        private PSObject GetOSVersion()
        {
            ManagementObjectSearcher objSearcher;
            objSearcher = new ManagementObjectSearcher(psScriptToGetOSVersion);

            PSObject candidate = new PSObject();
            // If the query returns several objects, only the last one is kept; if it returns none,
            // an empty object is returned.
            foreach (ManagementObject queryObj in objSearcher.Get())
            {
                candidate = new PSObject();
                candidate.Properties.Add(new PSNoteProperty(OSProperty.Caption.ToString(), queryObj[OSProperty.Caption.ToString()] == null ? null : queryObj[OSProperty.Caption.ToString()].ToString()));
                candidate.Properties.Add(new PSNoteProperty(OSProperty.CSDVersion.ToString(), queryObj[OSProperty.CSDVersion.ToString()] == null ? null : queryObj[OSProperty.CSDVersion.ToString()].ToString()));
                candidate.Properties.Add(new PSNoteProperty(OSProperty.Version.ToString(), queryObj[OSProperty.Version.ToString()] == null ? null : queryObj[OSProperty.  Version.ToString()].ToString()));
                candidate.Properties.Add(new PSNoteProperty(OSProperty.BuildNumber.ToString(), queryObj[OSProperty.BuildNumber.ToString()] == null ? null : queryObj[OSProperty.BuildNumber.ToString()].ToString()));
            }
            return candidate;
        }

        /// <summary>
        /// This function gets the PowerShell version information
        /// </summary>
        /// <returns>A PSObject containing the PS Version information</returns>
        private PSObject GetPSVersion()
        {
            Collection<PSObject> outputObjects = InvokeCommand.InvokeScript(psScriptToGetPSVersion);

            PSObject candidate = new PSObject();

            // This assumes the first result of $PSVersionTable is a Hashtable; the cast throws if
            // it is not.
            foreach (DictionaryEntry entry in ((Hashtable)outputObjects[0].BaseObject))
            {
                candidate.Properties.Add(new PSNoteProperty(entry.Key.ToString(), entry.Value));
            }
            return candidate;
        }

        /// <summary>
        /// This function gets the .NET framework version
        /// </summary>
        /// <returns>A Version object containing the .NET framework version</returns>
        private Version GetDotNetVersion()
        {
            Version v = null;
            // The 32-bit registry view is read explicitly, so a 64-bit host and a 32-bit host see
            // the same key.
            using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(dotNetFramework4RegistryPath))
            {
                /* .NET 4.0 and higher have a "Release" DWORD in the registry which we'll check to determine the version */
                int release = Convert.ToInt32(ndpKey.GetValue("Release"));

                // Release values not matched here leave v null and fall through to the
                // older-version lookup.
                if (release >= 528040) { Version.TryParse("4.8", out v); }
                else if (release >= 461808) { Version.TryParse("4.7.2", out v); }
                else if (release == 461308 || release == 461310) { Version.TryParse("4.7.1", out v); }            
                else if (release == 460798 || release == 460805) { Version.TryParse("4.7", out v); } 
                else if (release == 394802 || release == 394806) { Version.TryParse("4.6.2", out v); } 
                else if (release == 394254 || release == 394271) { Version.TryParse("4.6.1", out v); } 
                else if (release == 393295 || release == 393297) { Version.TryParse("4.6", out v); } 
                else if (release == 379893) { Version.TryParse("4.5.2", out v); } 
                else if (release == 378675 || release == 378758) { Version.TryParse("4.5.1", out v); } 
                else if (release == 378389) { Version.TryParse("4.5", out v); }
            }

            /* Use the registry path for .NET Framework version 1 to 3 to determine the version returned */
            if(v == null)
            {
                RegistryKey v1to3 = Registry.LocalMachine.OpenSubKey(dotNetFramework1to3RegistryPath);
                String[] ndpVersionsList = v1to3.GetSubKeyNames();

                // The last subkey name after its first character is dropped; for example, "v4"
                // gives 4.0.
                double version = Convert.ToDouble(ndpVersionsList[ndpVersionsList.Length - 1].Remove(0, 1), CultureInfo.InvariantCulture);
                int servicePackNumber = Convert.ToInt32(v1to3.OpenSubKey(ndpVersionsList[ndpVersionsList.Length - 1]).GetValue("SP", 0));
                // v is parsed from the framework version, written with at least two components.
                Version.TryParse(version.ToString("0.0#", CultureInfo.InvariantCulture), out v);
            }
            return v;
        }
        #endregion

        #region internal classes
        /// <summary>
        /// This holds the object written to the pipeline; its properties are what the user sees.
        /// </summary>
        private class ModuleInformation
        {
            /// <summary>
            /// Constructor to initialise module information object
            /// </summary>
            public ModuleInformation()
            {
                m_AvailableUICulture = new List<PSObject>();
            }

            /// <summary>
            /// For supporting plugins in each cmdlets where UICultureInfo has to be added to available UI Collection
            /// </summary>
            public class UIInfo
            {
                /// <summary>
                /// Empty constructor
                /// </summary>
                public UIInfo() 
                {
                    m_UICultureName = string.Empty;
                    m_UICultureVersion = string.Empty;
                }

                /// <summary>
                /// Constructor to initialize UI information
                /// </summary>
                /// <param name="name"></param>
                /// <param name="version"></param>
                public UIInfo(string name, string version)
                {
                    m_UICultureName = name;
                    m_UICultureVersion = version;
                }             

                private string m_UICultureName;
                /// <summary>
                /// Name of the UI Culture
                /// </summary>
                public string UICultureName
                {
                    get { return m_UICultureName; }
                    set { m_UICultureName = value; }
                }

                private string m_UICultureVersion;
                /// <summary>
                /// Version of the UI Culture
                /// </summary>
                public string UICultureVersion
                {
                    get { return m_UICultureVersion; }
                    set { m_UICultureVersion = value; }
                }
            }

            private string m_Name;
            private string m_Path;
            private string m_Description;
            private string m_GUID;
            private string m_CurrentUICultureName;
            private string m_CurrentUICultureVersion;
            private string m_Version;
            private Version m_DotNetVersion;
            private PSObject m_PSVersion;
            private PSObject m_OSVersion;
            private Version m_CCGVersion;
            private List<PSObject> m_AvailableUICulture;            

            /// <summary>
            /// Name
            /// </summary>
            public string Name
            {
                get { return m_Name; }
                set { m_Name = value; }
            }

            /// <summary>
            /// Path
            /// </summary>
            public string Path
            {
                get { return m_Path; }
                set { m_Path = value; }
            }

            /// <summary>
            /// Description
            /// </summary>
            public string Description
            {
                get { return m_Description; }
                set { m_Description = value; }
            }

            /// <summary>
            /// GUID
            /// </summary>
            public string GUID
            {
                get { return m_GUID; }
                set { m_GUID = value; }
            }

            /// <summary>
            /// CurrentUICultureName
            /// </summary>
            public string CurrentUICultureName
            {
                get { return m_CurrentUICultureName; }
                set { m_CurrentUICultureName = value; }
            }

            /// <summary>
            /// The version of the current UI Culture
            /// </summary>
            public string CurrentUICultureVersion
            {
                get { return m_CurrentUICultureVersion; }
                set { m_CurrentUICultureVersion = value; }
            }

            /// <summary>
            /// Version
            /// </summary>
            public string Version
            {
                get { return m_Version; }
                set { m_Version = value; }
            }

            /// <summary>
            /// Version of the .NET framework installed
            /// </summary>
            public Version DotNetVersion
            {
                get { return m_DotNetVersion; }
                set { m_DotNetVersion = value; }
            }

            /// <summary>
            /// PSVersion
            /// </summary>
            public PSObject PSVersion
            {
                get { return m_PSVersion; }
                set { m_PSVersion = value; }
            }

            /// <summary>
            /// OSVersion
            /// </summary>
            public PSObject OSVersion
            {
                get { return m_OSVersion; }
                set { m_OSVersion = value; }
            }

            /// <summary>
            /// CCGVersion
            /// </summary>
            public Version CCGVersion
            {
                get { return m_CCGVersion; }
                set { m_CCGVersion = value; }
            }

            /// <summary>
            /// List of available/supported UI Cultures and their corresponding versions for a given module
            /// </summary>
            public List<PSObject> AvailableUICulture
            {
                get { return m_AvailableUICulture; }
                set { m_AvailableUICulture = value; }
            }
        }
        #endregion

        #region enums

        /// <summary>
        /// Values to index the current module's version information
        /// </summary>
        private enum ModuleVersion
        {
            /// <summary>
            /// The value to index the Name property
            /// </summary>
            Name,

            /// <summary>
            /// The value to index the path of the module
            /// </summary>
            Path,

            /// <summary>
            /// The value to index the description of the module
            /// </summary>
            Description,

            /// <summary>
            /// The value to index the GUID of the module
            /// </summary>
            GUID,

            /// <summary>
            /// Then value to index the version of the module
            /// </summary>
            Version,

            /// <summary>
            /// The value to index the .NET version
            /// </summary>
            DotNetVersion,

            /// <summary>
            /// The value to index the PS version
            /// </summary>
            PowerShellVersion,

            /// <summary>
            /// The value to index the OS version
            /// </summary>
            OSVersion,

            /// <summary>
            /// The value to index the CCG version
            /// </summary>
            CCGVersion,

            /// <summary>
            /// Current UI Culture name
            /// </summary>
            CurrentUICultureName,

            /// <summary>
            /// Current UI Culture version
            /// </summary>
            CurrentUICultureVersion,

            /// <summary>
            /// Name of the UI Culture
            /// </summary>
            UICultureName,

            /// <summary>
            /// Version of the UI Culture
            /// </summary>
            UICultureVersion,

            /// <summary>
            /// Name of the UI module used to store collection of UI Cultures
            /// </summary>
            AvailableUICulture
        }

        /// <summary>
        /// The values of the OS Properties to get specific information about OS
        /// </summary>
        private enum OSProperty
        {
            /// <summary>
            /// The value to index the caption of the OS
            /// </summary>
            Caption,

            /// <summary>
            /// The value to index the CSD Version
            /// </summary>
            CSDVersion,

            /// <summary>
            /// The value to index the OS version
            /// </summary>
            Version,

            /// <summary>
            /// The value to index the build number of the OS
            /// </summary>
            BuildNumber
        }
        #endregion
    }
}
