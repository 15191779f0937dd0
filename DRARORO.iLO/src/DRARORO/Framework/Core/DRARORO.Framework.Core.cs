using System;
using System.Text.RegularExpressions;

namespace DRARORO.Framework.Core
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Management.Automation;
    using System.Reflection;
    using System.Resources;

    #region Cmdlet metadata classes

    /// <summary>
    /// Represents the metadata of a cmdlet, gathered from the attributes of the cmdlet class and its parameters.
    /// </summary>
    [Serializable]
    public sealed class CmdletMetadata
    {
        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>
        /// The company.
        /// </value>
        public string Company { get; private set; }

        /// <summary>
        /// Gets or sets the compatible device model.
        /// </summary>
        /// <value>
        /// The compatible device model.
        /// </value>
        public string Device { get; private set; }

        /// <summary>
        /// Gets or sets the verb.
        /// </summary>
        /// <value>
        /// The verb.
        /// </value>
        public string Verb { get; private set; }

        /// <summary>
        /// Gets or sets the noun.
        /// </summary>
        /// <value>
        /// The noun.
        /// </value>
        public string Noun { get; private set; }

        /// <summary>
        /// Gets the short noun part of the noun.
        /// </summary>
        /// <value>
        /// The short noun.
        /// </value>
        public string ShortNoun
        {
            get
            {
                // Noun must be set before this is read. Every occurrence of Company followed by
                // Device is removed, not only a leading one: with Company "DRARORO", Device "iLO"
                // and Noun "DRAROROiLOUser", the result is "User". If both Company and Device are
                // null or empty, the search text is empty, and string.Replace rejects an empty
                // search text with an ArgumentException, so a ProductAttribute supplying at least
                // one of them is needed.
                return this.Noun.Replace(this.Company + this.Device, string.Empty);
            }
        }

        /// <summary>
        /// Gets the name of the cmdlet with the associated PowerShell Verb and Noun pair.
        /// </summary>
        /// <value>
        /// The name of the cmdlet.
        /// </value>
        public string CmdletName
        {
            get
            {
                return string.Format("{0}-{1}", this.Verb, this.Noun);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the cmdlet is to be executed in a Multi-Thread environment.
        /// </summary>
        /// <value>
        /// <c>true</c> if [multi thread support]; otherwise, <c>false</c>.
        /// </value>
        public bool MultiThreadSupport { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the cmdlet supports ShouldProcess.
        /// </summary>
        /// <value>
        ///   <c>true</c> if it supports ShouldProcess; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsShouldProcess { get; private set; }

        /// <summary>
        /// Gets or sets the parameter information.
        /// </summary>
        /// <value>
        /// The parameter information.
        /// </value>
        public List<ParameterMetadata> ParameterInfo { get; private set; }

        /// <summary>
        /// Gets or sets the target identifier.
        /// </summary>
        /// <value>
        /// The target identifier.
        /// </value>
        public List<string> TargetIdentifier { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the cmdlet has target identifier properties.
        /// </summary>
        /// <value>
        /// <c>true</c> if it has target identifier; otherwise, <c>false</c>.
        /// </value>
        public bool HasTargetIdentifier { get; private set; }

        /// <summary>
        /// Gets or sets the control execution flow of the cmdlet.
        /// </summary>
        /// <value>
        ///   <c>ControlExecutionFlow</c>.
        /// </value>
        public ControlExecutionFlow ExecutionFlow { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdletMetadata"/> class.
        /// </summary>
        public CmdletMetadata()
        {
            // TargetIdentifier is not created here and stays null until a non-empty list is read
            // from the attribute.
            this.ParameterInfo = new List<ParameterMetadata>();
            this.ExecutionFlow = new ControlExecutionFlow();
        }

        /// <summary>
        /// Gets the cmdlet and meta data parameter information.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        public void GetCmdletMetadata(object objectType)
        {
            #region inline to convert CATA to List<string>

            Func<CustomAttributeTypedArgument, List<string>> ConvertCATAToStringList = cata =>
            {
                // A string[] attribute argument reaches reflection as a ReadOnlyCollection of
                // typed arguments, not as an array, so it is cast to that type here. A missing
                // argument, an argument of another type, or an empty array all give null rather
                // than an empty list, and callers test for null.
                if (cata.Value == null || cata.ArgumentType != typeof(string[]) || ((System.Collections.ObjectModel.ReadOnlyCollection<CustomAttributeTypedArgument>)cata.Value).Count == 0)
                {
                    return null;
                }

                List<string> strList = new List<string>();
                foreach (var item in cata.Value as System.Collections.ObjectModel.ReadOnlyCollection<CustomAttributeTypedArgument>)
                {
                    strList.Add(item.Value.ToString());
                }

                return strList;
            };
            #endregion inline to convert CATA to List<string>

            #region inline to convert CATA to bool

            Func<CustomAttributeTypedArgument, bool> ConvertCATAToBool = cata =>
            {
                // Any value that is missing or not a bool reads as false.
                return (cata.Value != null && cata.ArgumentType == typeof(bool)) ? (bool)cata.Value : false;
            };
            #endregion inline to convert CATA to bool

            #region inline to convert CATA to string

            Func<CustomAttributeTypedArgument, string> ConvertCATAToString = cata =>
            {
                // Any value that is missing or not a string reads as an empty string, never null.
                return (cata.Value != null && cata.ArgumentType == typeof(string)) ? Convert.ToString(cata.Value) : string.Empty;
            };
            #endregion inline to convert CATA to string

            #region inline to convert CATA to parameter array handler

            Func<CustomAttributeTypedArgument, ParameterArrayHandler> ConvertCATAToParamArrayHandler = cata =>
            {
                // When the named argument has another type, Replicate is used. When
                // ParameterArrayHandler is not named at all, this is not called, and the entry
                // keeps the enum's default value.
                return (cata.Value != null && cata.ArgumentType == typeof(ParameterArrayHandler)) ? (ParameterArrayHandler)cata.Value : ParameterArrayHandler.Replicate;
            };
            #endregion inline to convert CATA to parameter array handler

            #region inline to convert CATA to integer

            Func<CustomAttributeTypedArgument, int> ConvertCATAToInt = cata =>
            {
                // Any value that is missing or not an int reads as 0, so a length bound of another
                // type becomes 0.
                return (cata.Value != null && cata.ArgumentType == typeof(int)) ? Convert.ToInt32(cata.Value) : 0;
            };
            #endregion inline to convert CATA to integer

            #region inline to convert CATA to RegexOptions

            Func<CustomAttributeTypedArgument, RegexOptions?> ConvertCATAToRegExOptions = cata =>
            {
                // Null means no Options value was usable, which is kept distinct from
                // RegexOptions.None.
                return (cata.Value != null && cata.ArgumentType == typeof(System.Text.RegularExpressions.RegexOptions)) ? (System.Text.RegularExpressions.RegexOptions?)cata.Value : null;
            };

            #endregion inline to convert CATA to RegexOptions

            #region inline to convert CATA to ExtensibilityType

            Func<CustomAttributeTypedArgument, ExtensibilityType> ConvertCATATOExtensibilityType = cata =>
            {
                // Any value that is missing or of another type reads as ExtensibilityType.None.
                return (cata.Value != null && cata.ArgumentType == typeof(ExtensibilityType)) ? (ExtensibilityType)cata.Value : ExtensibilityType.None;
            };

            #endregion inline to convert CATA ot ExtensibilityType

            #region inline to set parameter meta data attribute

            Func<ParameterMetadata, CustomAttributeData, ParameterMetadataAttribute> SetParameterMetadataAttribute = (parameterInfo, customAttribute) =>
            {
                ParameterMetadataAttribute currentParamMetadataAttribute = null;
                // CustomAttributeNamedArgument is a struct, so FirstOrDefault returns a default
                // value instead of null when ParameterSetName is not given. A null MemberInfo is
                // how that case is detected.
                CustomAttributeNamedArgument parameterSetNameArgument = customAttribute.NamedArguments.FirstOrDefault(argument => argument.MemberName.Equals("ParameterSetName"));
                if (parameterSetNameArgument.MemberInfo == null)
                {
                    // Every attribute on a property that names no parameter set shares the single
                    // entry whose ParameterSetName is null. Their Mandatory, OverrideForce and
                    // array-handler values therefore merge into one entry.
                    if (parameterInfo.ParameterMetadataAttributeInfo.Any(parameterMetadataAttribute => parameterMetadataAttribute.ParameterSetName == null))
                    {
                        currentParamMetadataAttribute = parameterInfo.ParameterMetadataAttributeInfo.First(parameterMetadataAttribute => parameterMetadataAttribute.ParameterSetName == null);
                    }
                }
                else
                {
                    // Names are compared with ordinal, case-sensitive equality, so "Set1" and
                    // "set1" get separate entries.
                    string paramSetName = ConvertCATAToString(parameterSetNameArgument.TypedValue);
                    if (parameterInfo.ParameterMetadataAttributeInfo.Any(attribute => string.Equals(attribute.ParameterSetName, paramSetName)))
                    {
                        currentParamMetadataAttribute = parameterInfo.ParameterMetadataAttributeInfo.First(attribute => string.Equals(attribute.ParameterSetName, paramSetName));
                    }
                }

                // The new entry is added to the list before its named arguments are applied.
                // ParameterSetName is filled in afterwards by the caller, so a later attribute
                // with the same set name finds this entry and updates it.
                if (currentParamMetadataAttribute == null)
                {
                    currentParamMetadataAttribute = new ParameterMetadataAttribute();
                    parameterInfo.ParameterMetadataAttributeInfo.Add(currentParamMetadataAttribute);
                }

                return currentParamMetadataAttribute;
            };
            #endregion inline to set parameter meta data attribute

            // Get cmdlet custom attribute info
            if (objectType.GetType().GetCustomAttribute(typeof(CmdletCustomAttribute)) == null)
            {
                return;
            }

            // Get cmdlet attribute info
            foreach (CustomAttributeData customAttribute in objectType.GetType().CustomAttributes)
            {
                // Attributes are matched by simple type name only, so an attribute with the same
                // short name from any namespace is treated the same way.
                switch (customAttribute.AttributeType.Name)
                {
                    case "CmdletAttribute":
                        // CmdletAttribute takes its constructor arguments by position, verb first
                        // and noun second. A non-string argument becomes an empty string.
                        this.Verb = ConvertCATAToString(customAttribute.ConstructorArguments[0]);
                        this.Noun = ConvertCATAToString(customAttribute.ConstructorArguments[1]);
                        foreach (CustomAttributeNamedArgument customAttributeNamedArgument in customAttribute.NamedArguments)
                        {
                            switch (customAttributeNamedArgument.MemberName)
                            {
                                case "SupportsShouldProcess":
                                    this.SupportsShouldProcess = ConvertCATAToBool(customAttributeNamedArgument.TypedValue);
                                    break;
                                default:
                                    break;
                            }
                        }

                        break;

                    case "CmdletCustomAttribute":
                        foreach (CustomAttributeNamedArgument customAttributeNamedArgument in customAttribute.NamedArguments)
                        {
                            switch (customAttributeNamedArgument.MemberName)
                            {
                                case "MultiThreadSupport":
                                    this.MultiThreadSupport = ConvertCATAToBool(customAttributeNamedArgument.TypedValue);
                                    break;

                                case "TargetIdentifier":
                                    this.TargetIdentifier = ConvertCATAToStringList(customAttributeNamedArgument.TypedValue);
                                    break;

                                default:
                                    break;
                            }
                        }

                        break;

                    case "ProductAttribute":
                        foreach (CustomAttributeNamedArgument customAttributeNamedArgument in customAttribute.NamedArguments)
                        {
                            switch (customAttributeNamedArgument.MemberName)
                            {
                                case "Company":
                                    this.Company = ConvertCATAToString(customAttributeNamedArgument.TypedValue);
                                    break;

                                case "Device":
                                    this.Device = ConvertCATAToString(customAttributeNamedArgument.TypedValue);
                                    break;

                                default:
                                    break;
                            }
                        }

                        break;
                }
            }

            // The nouns carry their own prefix before Device, which ShortNoun and the Find check strip.
            if (!string.IsNullOrEmpty(this.Device) && this.Noun.IndexOf(this.Device, StringComparison.Ordinal) >= 0)
            {
                this.Company = this.Noun.Substring(0, this.Noun.IndexOf(this.Device, StringComparison.Ordinal));
            }

            // get parameter attribute info
            IEnumerable<PropertyInfo> propertyInfoObjects = objectType.GetType().GetProperties().Where(prop => Attribute.IsDefined(prop, typeof(ParameterCustomAttribute)));

            foreach (PropertyInfo pInfo in propertyInfoObjects)
            {
                ParameterMetadata pObject = new ParameterMetadata();
                pObject.Name = pInfo.Name;
                pObject.Datatype = pInfo.PropertyType;
                // This relies on TargetIdentifier having been read from CmdletCustomAttribute in
                // the class-level loop above, so that loop must run first. Names are matched
                // case-sensitively against the property name.
                pObject.IsTargetIdentifier = (this.TargetIdentifier != null && this.TargetIdentifier.Contains(pObject.Name)) ? true : false;

                foreach (CustomAttributeData customAttribute in pInfo.CustomAttributes)
                {
                    ParameterMetadataAttribute currentParamMetadataAttribute = null;

                    switch (customAttribute.AttributeType.Name)
                    {
                        case "ParameterAttribute":

                            // A ParameterAttribute and a ParameterCustomAttribute that give the
                            // same set name update the same entry. One entry holds Mandatory from
                            // the first attribute and the array handler and OverrideForce from the
                            // second.
                            currentParamMetadataAttribute = SetParameterMetadataAttribute(pObject, customAttribute);
                            foreach (CustomAttributeNamedArgument customAttributeNamedArgument in customAttribute.NamedArguments)
                            {
                                switch (customAttributeNamedArgument.MemberName)
                                {
                                    case "ParameterSetName":
                                        currentParamMetadataAttribute.ParameterSetName = ConvertCATAToString(customAttributeNamedArgument.TypedValue);
                                        break;
                                    case "Mandatory":
                                        currentParamMetadataAttribute.Mandatory = ConvertCATAToBool(customAttributeNamedArgument.TypedValue);
                                        break;
                                    default:
                                        break;
                                }
                            }

                            break;

                        case "ParameterCustomAttribute":

                            currentParamMetadataAttribute = SetParameterMetadataAttribute(pObject, customAttribute);
                            foreach (CustomAttributeNamedArgument customAttributeNamedArgument in customAttribute.NamedArguments)
                            {
                                switch (customAttributeNamedArgument.MemberName)
                                {
                                    case "ParameterSetName":
                                        currentParamMetadataAttribute.ParameterSetName = ConvertCATAToString(customAttributeNamedArgument.TypedValue);
                                        break;
                                    case "ParameterArrayHandler":
                                        currentParamMetadataAttribute.ParameterArrayHandler = ConvertCATAToParamArrayHandler(customAttributeNamedArgument.TypedValue);
                                        break;
                                    case "OverrideForce":
                                        currentParamMetadataAttribute.OverrideForce = ConvertCATAToBool(customAttributeNamedArgument.TypedValue);
                                        break;
                                    default:
                                        break;
                                }
                            }

                            break;

                        case "ValidateSetAttribute":
                            List<string> values = new List<string>();
                            bool ignoreCase = false;
                            // A set with no values is ignored, so ValidateSet stays null and no
                            // set check is recorded.
                            values = ConvertCATAToStringList(customAttribute.ConstructorArguments[0]);
                            if (values == null || values.Count <= 0)
                            {
                                break;
                            }

                            foreach (CustomAttributeNamedArgument customAttributeNamedArgument in customAttribute.NamedArguments)
                            {
                                switch (customAttributeNamedArgument.MemberName)
                                {
                                    case "IgnoreCase":
                                        ignoreCase = ConvertCATAToBool(customAttributeNamedArgument.TypedValue);
                                        break;

                                    default:
                                        break;
                                }
                            }

                            // Item1 holds the allowed values and Item2 holds whether case is
                            // ignored, which is false unless IgnoreCase is given.
                            pObject.ValidateSet = new Tuple<List<string>, bool>(values, ignoreCase);

                            break;

                        case "ValidatePatternAttribute":
                            RegexOptions? options = null;
                            String pattern = ConvertCATAToString(customAttribute.ConstructorArguments[0]);
                            // A pattern that is empty or only whitespace is not recorded, so
                            // ValidatePattern stays null.
                            if (string.IsNullOrWhiteSpace(pattern))
                            {
                                break;
                            }

                            foreach (CustomAttributeNamedArgument customAttributeNamedArgument in customAttribute.NamedArguments)
                            {
                                switch (customAttributeNamedArgument.MemberName)
                                {
                                    case "Options":
                                        options = ConvertCATAToRegExOptions(customAttributeNamedArgument.TypedValue);
                                        break;

                                    default:
                                        break;
                                }
                            }

                            pObject.ValidatePattern = new Tuple<string, RegexOptions?>(pattern, options);
                            break;

                        case "ValidateRangeAttribute":
                            // The bounds are kept as the raw objects of whatever type the
                            // attribute declared. Consumers must compare them with values of a
                            // matching type.
                            object rangeMin = customAttribute.ConstructorArguments[0].Value;
                            object rangeMax = customAttribute.ConstructorArguments[1].Value;
                            pObject.ValidateRange = new Tuple<object, object>(rangeMin, rangeMax);
                            break;

                        case "ValidateLengthAttribute":
                            int lengthMin = ConvertCATAToInt(customAttribute.ConstructorArguments[0]);
                            int lengthMax = ConvertCATAToInt(customAttribute.ConstructorArguments[1]);
                            // Item1 is the minimum length and Item2 the maximum.
                            pObject.ValidateLength = new Tuple<int, int>(lengthMin, lengthMax);
                            break;

                        case "ValidateNotNullAttribute":
                            pObject.ValidateNotNull = true;
                            break;

                        case "ValidateNotNullOrEmptyAttribute":
                            pObject.ValidateNotNullOrEmpty = true;
                            break;

                        case "AllowEmptyStringAttribute":
                            pObject.AllowEmptyString = true;
                            break;

                        case "AllowNullAttribute":
                            pObject.AllowNull = true;
                            break;

                        case "ValueExtensibilityTypeAttribute":
                            pObject.ValueExtensibilityType = ConvertCATATOExtensibilityType(customAttribute.ConstructorArguments.Count > 0 ? customAttribute.ConstructorArguments[0] : customAttribute.NamedArguments[0].TypedValue);
                            break;

                        default:
                            break;
                    }
                }

                // Every marked property is added, even one with no recognized attributes, and then
                // its ParameterMetadataAttributeInfo list is empty.
                this.ParameterInfo.Add(pObject);
            }

            // This is true only when CmdletCustomAttribute named a non-empty TargetIdentifier
            // array, because an empty array was turned into null.
            this.HasTargetIdentifier = (this.TargetIdentifier == null) ? false : true;
        }
    }

    /// <summary>
    /// Defines a class for cmdlet execution flow definition.
    /// </summary>
    [Serializable]
    public class ControlExecutionFlow
    {
        /// <summary>
        /// Gets or sets a value indicating whether to respond null
        /// </summary>
        /// <value>
        ///   <c>AllowNullResponse</c>
        /// </value>
        public bool AllowNullResponse { get; set; }
    }

    /// <summary>
    /// Represents the metadata of a cmdlet parameter.
    /// </summary>
    [Serializable]
    public sealed class ParameterMetadata
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the datatype.
        /// </summary>
        /// <value>
        /// The datatype.
        /// </value>
        public Type Datatype { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [parameter from command line].
        /// </summary>
        /// <value>
        /// <c>true</c> if [parameter from command line]; otherwise, <c>false</c>.
        /// </value>
        public bool ParameterFromCommandLine { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this parameter is the target identifier of the cmdlet.
        /// </summary>
        /// <value>
        /// <c>true</c> if it is the target identifier; otherwise, <c>false</c>.
        /// </value>
        public bool IsTargetIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the valid parameter value set to be used in validation.
        /// </summary>
        /// <value>
        /// The valid parameter value set.
        /// </value>
        public Tuple<List<string>, bool> ValidateSet { get; set; }

        /// <summary>
        /// Gets or sets the valid pattern to be used in validation.
        /// </summary>
        /// <value>
        /// The valid pattern set.
        /// </value>
        public Tuple<string, RegexOptions?> ValidatePattern { get; set; }

        /// <summary>
        /// Gets or sets the valid range to be used in validation.
        /// </summary>
        /// <value>
        /// The valid range.
        /// </value>
        public Tuple<object, object> ValidateRange { get; set; }

        /// <summary>
        /// Gets or sets valid length to be used in validation
        /// </summary>
        /// <value>
        /// The valid length.
        /// </value>
        public Tuple<int, int> ValidateLength { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to validate not null the parameter or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if [validate not null]; otherwise, <c>false</c>.
        /// </value>
        public bool ValidateNotNull { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to validate not null or empty the parameter or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if [validate not null or empty]; otherwise, <c>false</c>.
        /// </value>
        public bool ValidateNotNullOrEmpty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow empty string].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow empty string]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowEmptyString { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow null].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow null]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowNull { get; set; }

        public ExtensibilityType ValueExtensibilityType { get; set; }

        /// <summary>
        /// Gets or sets the attribute information of the parameter, one entry per parameter set.
        /// </summary>
        /// <value>
        /// The attribute information of the parameter.
        /// </value>
        public List<ParameterMetadataAttribute> ParameterMetadataAttributeInfo { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterMetadata"/> class.
        /// </summary>
        public ParameterMetadata()
        {
            // The list starts empty, and GetCmdletMetadata adds one entry per distinct parameter
            // set name, including one for the null name.
            this.ParameterMetadataAttributeInfo = new List<ParameterMetadataAttribute>();
        }
    }

    /// <summary>
    /// Holds the attribute information of a parameter for one parameter set
    /// </summary>
    [Serializable]
    public sealed class ParameterMetadataAttribute
    {
        /// <summary>
        /// Gets or sets the name of the parameter set.
        /// </summary>
        /// <value>
        /// The name of the parameter set.
        /// </value>
        public string ParameterSetName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter is Mandatory or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if it is mandatory or <c>false</c> if not.
        /// </value>
        public bool Mandatory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [override force].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [override force]; otherwise, <c>false</c>.
        /// </value>
        public bool OverrideForce { get; set; }

        /// <summary>
        /// Gets or sets the parameter array handler.
        /// </summary>
        /// <value>
        /// The parameter array handler.
        /// </value>
        public ParameterArrayHandler ParameterArrayHandler { get; set; }
    }
    #endregion Cmdlet metadata classes

    #region Cmdlet Device Specific constant class
    /// <summary>
    /// Represents the DRARORO iLO constant class
    /// </summary>
    internal static class FrameworkConstant
    {
        /// <summary>
        /// Gets the module name.
        /// </summary>
        /// <value>
        /// The module name.
        /// </value>
        internal const string module = "JalbeVio";

        /// <summary>
        /// Gets the company name.
        /// </summary>
        /// <value>
        /// The company.
        /// </value>
        internal const string company = "DRARORO";

        /// <summary>
        /// Gets the device name.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        internal const string device = "iLO";

        /// <summary>
        /// Gets the framework resource path.
        /// </summary>
        /// <value>
        /// The framework resource path.
        /// </value>
        internal const string frameworkResourcePath = "Framework.Resource.Framework";

        /// <summary>
        /// ScriptingToolVersion for Bridge DRARORO® Scripting Tools for Windows PowerShell Framework User Guide
        /// </summary>
        internal static Version CCGVersion = new Version("1.3.0.0");

        /// <summary>
        /// Gets the name of the communication factory class.
        /// </summary>
        /// <value>
        /// The name of the communication factory class.
        /// </value>
        internal const string communicationFactoryClassName = "DRARORO.Framework.Communication.CommunicationFactory";

        /// <summary>
        /// Gets the name of the method that processes the command.
        /// </summary>
        /// <value>
        /// The name of the process command method.
        /// </value>
        internal const string processCommandMethodName = "ProcessCommand";
    }

    /// <summary>
    /// Resource String Handler class
    /// </summary>
    internal class FrameworkResourceStringHandler
    {
        /// <summary> Framework resource manager </summary>
        private static readonly ResourceManager m_FrameworkResourceManager = null;

        /// <summary>
        /// Gets the resource path.
        /// </summary>
        /// <value>
        /// The resource path.
        /// </value>
        private static string ResourcePath = string.Join(".", new[] { FrameworkConstant.company, FrameworkConstant.device, FrameworkConstant.frameworkResourcePath }.Where(s => !string.IsNullOrWhiteSpace(s)));

        /// <summary>
        /// Initializes static members of the <see cref="FrameworkResourceStringHandler" /> class.
        /// </summary>
        static FrameworkResourceStringHandler()
        {
            // The base name joins company, device and resource path with dots and skips blank
            // parts, giving "DRARORO.iLO.Framework.Resource.Framework". The resources must be
            // embedded under that name in this assembly. ResourcePath is declared above, so its
            // initializer runs before this body.
            m_FrameworkResourceManager = new ResourceManager(ResourcePath, Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Gets the localized string for the name given
        /// </summary>
        /// <param name="resourceStringName">Name of resource string</param>
        /// <returns>Localised String</returns>
        internal static string GetString(string resourceStringName)
        {
            // ResourceManager returns null for an unknown key. If no resources exist for the base
            // name, it throws MissingManifestResourceException.
            string localizedResourceString = m_FrameworkResourceManager.GetString(resourceStringName);

            // A missing or empty resource gives an empty string, so the exception messages built
            // from it are never null.
            return string.IsNullOrEmpty(localizedResourceString) == true ? string.Empty : localizedResourceString;
        }
    }
    #endregion Cmdlet Device Specific constant class

    #region Cmdlet Attribute legacy classes

    /// <summary>
    /// CmdletCustomAttribute is a legacy custom attribute class for CmdletBase derived class in Framework module
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class CmdletCustomAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets a value indicating whether the cmdlet has multi thread support or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if it has multi thread support; otherwise, <c>false</c>.
        /// </value>
        public bool MultiThreadSupport { get; set; }

        /// <summary>
        /// Gets or sets the target identifier.
        /// </summary>
        /// <value>
        /// The target identifier.
        /// </value>
        public string[] TargetIdentifier { get; set; }
    }

    /// <summary>
    /// ProductAttribute is a legacy custom attribute class for CmdletBase derived class in Framework module
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ProductAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>
        /// The company.
        /// </value>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        public string Device { get; set; }
    }

    /// <summary>
    /// ParameterCustomAttribute is a legacy custom attribute class for CmdletBase derived class in Framework module
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class ParameterCustomAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets a value indicating whether [override force].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [override force]; otherwise, <c>false</c>.
        /// </value>
        public bool OverrideForce { get; set; }

        /// <summary>
        /// Gets or sets the parameter array handler.
        /// </summary>
        /// <value>
        /// The parameter array handler.
        /// </value>
        public ParameterArrayHandler ParameterArrayHandler { get; set; }

        /// <summary>
        /// Gets or sets the name of the parameter set.
        /// </summary>
        /// <value>
        /// The name of the parameter set.
        /// </value>
        public string ParameterSetName { get; set; }
    }

    /// <summary>
    /// This attribute may be placed on a property or a field, once per member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class IsTargetPropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ValueExtensibilityTypeAttribute : Attribute
    {
        /// <summary>
        /// This holds the value given to the constructor, or as ExtensibilityType. GetCmdletMetadata
        /// reads the same value back from the first constructor or named argument.
        /// </summary>
        public readonly ExtensibilityType Type;

        public ValueExtensibilityTypeAttribute(ExtensibilityType type)
        {
            this.Type = type;
        }

        public ValueExtensibilityTypeAttribute()
        {
        }

        public ExtensibilityType ExtensibilityType { get; set; }
    }
    #endregion Cmdlet Attribute legacy classes
}
