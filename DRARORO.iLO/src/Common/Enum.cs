/*
 * Declares the enumerations shared across the module: HTTP methods, output modes, parameter set
 * names, RIBCL tag and attribute names, RIBCL and Redfish error categories, connection states, and
 * keys for custom data. None of them sets explicit values, so each member is numbered from 0 in
 * declared order. Inserting a member shifts the number of every later one, which matters wherever
 * the numbers are stored or cast.
 */
using System;
using System.Management.Automation;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;

namespace DRARORO.iLO.Common
{
    enum HttpWebRequestMethodType
    {
        /// <summary>
        /// Member names are the HTTP method tokens themselves, so ToString() gives "GET", "PATCH"
        /// and so on.
        /// </summary>
        GET,
        POST,
        PUT,
        DELETE,
        HEAD,
        OPTIONS,
        PATCH
    }

    enum OutputType
    {
        /// <summary>
        /// Names match the CmdletOutputType strings, so Enum.Parse of one of those strings gives
        /// the matching member.
        /// </summary>
        Object,
        RawRequest,
        RawResponse
    }

    enum ParameterSetName
    {
        UsernamePasswordSet,
        CredentialSet
    }

    enum RIBCLTagNames
    {
        HEALTH_AT_A_GLANCE,
        _INFO,
        LOGIN,
        RESPONSE,
        RIBCL,
        INFORM,
        RIB_INFO
    }

    enum RIBCLAttributeNames
    {
        MESSAGE,
        PASSWORD,
        OutputRIBCLNode,
        STATUS,
        USER_LOGIN,
        VERSION,
        VALUE
    }

    /// <summary>
    /// Each member carries a DescriptionAttribute text that can be read through reflection on the
    /// member's field; these texts are message fragments, not the member names.
    /// </summary>
    public enum RIBCLErrorCategory
    {
        [Description("This is added for the default case.")]
        Default,
        [Description("_PRIV")]
        InsufficientPrivilege,
        [Description("Feature not supported")]
        FeatureSupportability,
        [Description("Integrated Lights-Out will reset")]
        ResetInProgress,
        [Description("Host power is already OFF.")]
        SystemPoweredOff,
        [Description("Host power is already ON.")]
        SystemPoweredON,
        [Description("DHCP is currently disabled")]
        DHCPDisabled,
        [Description("The iLO subsystem is currently generating a Certificate Signing Request(CSR)")]
        GeneratingCertificate,
        [Description("Directory test is not running.")]
        DirectoryTestNotRunning,
        [Description("Firmware flash completed successfully. iLO 4 reset initiated.")]
        FirmwareFlashInProgress
    }

    enum ConnectionStatus
    {
        Connected,
        Disconnected
    }

    enum CommonInputParameter
    {
        Connection,
        OutputType
    }

    enum CommonOutputProperty
    {
        IP,
        Hostname,
        Status
    }

    enum CustomData
    {
        Status,
        StatusMessage,
        RIBCLError,
        CmdletShortName,
        SingleJSONResponseTypeMapper,
        MultipleJSONResponseTyeMapper,
        RedfishError,
        StatusInfo,
        OdataID
    }

    public enum RedfishErrorCategory
    {
        InvalidPasswordLength,
        GeneratingCertificate,
        InsufficientPrivilege,
        UserAlreadyExist,
        PropertyValueFormatError,
        PropertyValueIncompatible,
        NoValidSession,
        ImportCertificateFailed,
        NoSNMPAlertDestinationsConfigured,
        IPv6ConfigurationError,
        PropertyValueTypeError,
        SSOCertificateReadError,
        SSORecordNotFound,
        ResetInProgress,
        ResetRequired,
        SystemPowerOffRequired,
        SystemResetRequired,
        Success,
        AccountModified,
        AccountRemoved,
        Created,
        ImportCertSuccessfuliLOResetinProgress,
        iLOResetAndSystemRebootRequired,
        EventLogCleared,
        SystemResetRequire,
        QueryParameterValueFormatError,
        PropertyValueNotInList,
        InvalidLicenseKey,
        ErrorIntializingESKM,
        ResourceMissingAtURI,
        InterfaceDisabledResetRequired,
        InternalErrorWithParam,
        PrimarySecondaryESKMServersAccessible
    }

    public enum RedfishGetModelType
    {
        Flat,
        Hierarchial
    }

    public enum RedfishMessage
    {
        /// <summary>
        /// The same three names also appear in RedfishErrorCategory, so converting by name works,
        /// but the numbers differ: ResetInProgress is 1 here and 13 there.
        /// </summary>
        SystemPowerOffRequired,
        ResetInProgress,
        ResetRequired
    }

    /// <summary>
    /// The log line a model writes at the start and the end of a step.
    /// </summary>
    enum Phase
    {
        /// <summary>
        /// Phase.Begin.ToString() gives "Begin", the same text as Constants.Begin.
        /// </summary>
        Begin,
        End
    }
}
