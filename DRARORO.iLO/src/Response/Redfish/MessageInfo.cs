using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    #region MessageInfo

    /// <summary>
    /// This Model class represents the MessageInfo Model of all the Messages in Redfish. 
    /// </summary>
    public class MessageInfo : ReturnStatus
    {
        #region Proptoperties

        /// <summary>
        /// Gets the AccessDenied Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AccessDenied { get; internal set; }

        /// <summary>
        /// Gets the AccountForSessionNoLongerExists Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AccountForSessionNoLongerExists { get; internal set; }

        /// <summary>
        /// Gets the AccountModified Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AccountModified { get; internal set; }

        /// <summary>
        /// Gets the AccountNotModified Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AccountNotModified { get; internal set; }

        /// <summary>
        /// Gets the AccountRemoved Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AccountRemoved { get; internal set; }

        /// <summary>
        /// Gets the ActionNotSupported Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ActionNotSupported { get; internal set; }

        /// <summary>
        /// Gets the ActionParameterDuplicate Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ActionParameterDuplicate { get; internal set; }

        /// <summary>
        /// Gets the ActionParameterMissing Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ActionParameterMissing { get; internal set; }

        /// <summary>
        /// Gets the ActionParameterNotSupported Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ActionParameterNotSupported { get; internal set; }

        /// <summary>
        /// Gets the ActionParameterUnknown Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ActionParameterUnknown { get; internal set; }

        /// <summary>
        /// Gets the ActionParameterValueFormatError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ActionParameterValueFormatError { get; internal set; }

        /// <summary>
        /// Gets the ActionParameterValueTypeError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ActionParameterValueTypeError { get; internal set; }

        /// <summary>
        /// Gets the CouldNotEstablishConnection Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo CouldNotEstablishConnection { get; internal set; }

        /// <summary>
        /// Gets the CreateFailedMissingReqProperties Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo CreateFailedMissingReqProperties { get; internal set; }

        /// <summary>
        /// Gets the CreateLimitReachedForResource Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo CreateLimitReachedForResource { get; internal set; }

        /// <summary>
        /// Gets the Created Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo Created { get; internal set; }

        /// <summary>
        /// Gets the EventSubscriptionLimitExceeded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo EventSubscriptionLimitExceeded { get; internal set; }

        /// <summary>
        /// Gets the InsufficientPrivilege Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InsufficientPrivilege { get; internal set; }

        /// <summary>
        /// Gets the InternalError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InternalError { get; internal set; }

        /// <summary>
        /// Gets the InvalidObject Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InvalidObject { get; internal set; }

        /// <summary>
        /// Gets the MalformedJSON Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo MalformedJSON { get; internal set; }

        /// <summary>
        /// Gets the NoValidSession Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NoValidSession { get; internal set; }

        /// <summary>
        /// Gets the PropertyDuplicate Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyDuplicate { get; internal set; }

        /// <summary>
        /// Gets the PropertyMissing Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyMissing { get; internal set; }

        /// <summary>
        /// Gets the PropertyNotWritable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyNotWritable { get; internal set; }

        /// <summary>
        /// Gets the PropertyUnknown Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyUnknown { get; internal set; }

        /// <summary>
        /// Gets the PropertyValueFormatError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyValueFormatError { get; internal set; }

        /// <summary>
        /// Gets the PropertyValueNotInList Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyValueNotInList { get; internal set; }

        /// <summary>
        /// Gets the PropertyValueTypeError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyValueTypeError { get; internal set; }

        /// <summary>
        /// Gets the QueryNotSupported Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo QueryNotSupported { get; internal set; }

        /// <summary>
        /// Gets the QueryNotSupportedOnResource Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo QueryNotSupportedOnResource { get; internal set; }

        /// <summary>
        /// Gets the QueryParameterOutOfRange Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo QueryParameterOutOfRange { get; internal set; }

        /// <summary>
        /// Gets the QueryParameterValueFormatError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo QueryParameterValueFormatError { get; internal set; }

        /// <summary>
        /// Gets the QueryParameterValueTypeError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo QueryParameterValueTypeError { get; internal set; }

        /// <summary>
        /// Gets the ResourceAlreadyExists Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceAlreadyExists { get; internal set; }

        /// <summary>
        /// Gets the ResourceAtUriInUnknownFormat Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceAtUriInUnknownFormat { get; internal set; }

        /// <summary>
        /// Gets the ResourceAtUriUnauthorized Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceAtUriUnauthorized { get; internal set; }

        /// <summary>
        /// Gets the ResourceCannotBeDeleted Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceCannotBeDeleted { get; internal set; }

        /// <summary>
        /// Gets the ResourceInStandby Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceInStandby { get; internal set; }

        /// <summary>
        /// Gets the ResourceInUse Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceInUse { get; internal set; }

        /// <summary>
        /// Gets the ResourceMissingAtURI Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceMissingAtURI { get; internal set; }

        /// <summary>
        /// Gets the ServiceInUnknownState Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServiceInUnknownState { get; internal set; }

        /// <summary>
        /// Gets the ServiceShuttingDown Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServiceShuttingDown { get; internal set; }

        /// <summary>
        /// Gets the ServiceTemporarilyUnavailable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServiceTemporarilyUnavailable { get; internal set; }

        /// <summary>
        /// Gets the SessionLimitExceeded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SessionLimitExceeded { get; internal set; }

        /// <summary>
        /// Gets the SourceDoesNotSupportProtocol Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SourceDoesNotSupportProtocol { get; internal set; }

        /// <summary>
        /// Gets the Success Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo Success { get; internal set; }

        /// <summary>
        /// Gets the UnrecognizedRequestBody Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnrecognizedRequestBody { get; internal set; }

        /// <summary>
        /// Gets the ArrayPropertyOutOfBound Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ArrayPropertyOutOfBound { get; internal set; }

        /// <summary>
        /// Gets the ConditionalSuccess Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ConditionalSuccess { get; internal set; }

        /// <summary>
        /// Gets the InternalErrorWithParam Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InternalErrorWithParam { get; internal set; }

        /// <summary>
        /// Gets the InvalidConfigurationSpecified Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InvalidConfigurationSpecified { get; internal set; }

        /// <summary>
        /// Gets the PropertyValueExceedsMaxLength Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyValueExceedsMaxLength { get; internal set; }

        /// <summary>
        /// Gets the PropertyValueIncompatible Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyValueIncompatible { get; internal set; }

        /// <summary>
        /// Gets the PropertyValueOutOfRange Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyValueOutOfRange { get; internal set; }

        /// <summary>
        /// Gets the ResetInProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResetInProgress { get; internal set; }

        /// <summary>
        /// Gets the Reset Required Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResetRequired { get; internal set; }

        /// <summary>
        /// Gets the ResourceNotReadyRetry Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceNotReadyRetry { get; internal set; }

        /// <summary>
        /// Gets the SuccessFeedback Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SuccessFeedback { get; internal set; }

        /// <summary>
        /// Gets the TaskCreated Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo TaskCreated { get; internal set; }

        /// <summary>
        /// Gets the UnsupportedHwConfiguration Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnsupportedHwConfiguration { get; internal set; }

        /// <summary>
        /// Gets the AHSDisabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AHSDisabled { get; internal set; }

        /// <summary>
        /// Gets the Accepted Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo Accepted { get; internal set; }

        /// <summary>
        /// Gets the ActionParameterValueNotInList Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ActionParameterValueNotInList { get; internal set; }

        /// <summary>
        /// Gets the AlertMailFeatureDisabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AlertMailFeatureDisabled { get; internal set; }

        /// <summary>
        /// Gets the AlreadyUpToDate Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AlreadyUpToDate { get; internal set; }

        /// <summary>
        /// Gets the BiosActionTBD Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo BiosActionTBD { get; internal set; }

        /// <summary>
        /// Gets the BiosPasswordInfoInvalid Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo BiosPasswordInfoInvalid { get; internal set; }

        /// <summary>
        /// Gets the BiosPasswordMismatch Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo BiosPasswordMismatch { get; internal set; }

        /// <summary>
        /// Gets the CannotRemoveLicense Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo CannotRemoveLicense { get; internal set; }

        /// <summary>
        /// Gets the CannotRemoveLanguagePack Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo CannotRemoveLanguagePack { get; internal set; }

        /// <summary>
        /// Gets the ChassisResetRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ChassisResetRequired { get; internal set; }

        /// <summary>
        /// Gets the ComponentUploadAlreadyInProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ComponentUploadAlreadyInProgress { get; internal set; }

        /// <summary>
        /// Gets the ComponentUploadFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ComponentUploadFailed { get; internal set; }

        /// <summary>
        /// Gets the DemoLicenseKeyPreviouslyInstalled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DemoLicenseKeyPreviouslyInstalled { get; internal set; }

        /// <summary>
        /// Gets the DeviceIsBusy Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DeviceIsBusy { get; internal set; }

        /// <summary>
        /// Gets the DeviceResetRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DeviceResetRequired { get; internal set; }

        /// <summary>
        /// Gets the DiagsTestAlreadyRunning Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DiagsTestAlreadyRunning { get; internal set; }

        /// <summary>
        /// Gets the ESKMServersNotConfigured Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ESKMServersNotConfigured { get; internal set; }

        /// <summary>
        /// Gets the ETagTooLong Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ETagTooLong { get; internal set; }

        /// <summary>
        /// Gets the EmptyDNSName Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo EmptyDNSName { get; internal set; }

        /// <summary>
        /// Gets the ErrorIntializingESKM Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ErrorIntializingESKM { get; internal set; }

        /// <summary>
        /// Gets the EventLogCleared Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo EventLogCleared { get; internal set; }

        /// <summary>
        /// Gets the EventSubscriptionModified Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo EventSubscriptionModified { get; internal set; }

        /// <summary>
        /// Gets the EventSubscriptionRemoved Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo EventSubscriptionRemoved { get; internal set; }

        /// <summary>
        /// Gets the ExtendedInfo Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ExtendedInfo { get; internal set; }

        /// <summary>
        /// Gets the FWFlashSuccessTPMOverrideEnabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FWFlashSuccessTPMOverrideEnabled { get; internal set; }

        /// <summary>
        /// Gets the FWFlashSuccessTrustedModuleOverrideEnabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FWFlashSuccessTrustedModuleOverrideEnabled { get; internal set; }

        /// <summary>
        /// Gets the FWFlashTPMOverrideFlagRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FWFlashTPMOverrideFlagRequired { get; internal set; }

        /// <summary>
        /// Gets the FWFlashTrustedModuleOverrideFlagRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FWFlashTrustedModuleOverrideFlagRequired { get; internal set; }

        /// <summary>
        /// Gets the FirmwareFlashAlreadyInProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FirmwareFlashAlreadyInProgress { get; internal set; }

        /// <summary>
        /// Gets the GeneratingCertificate Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo GeneratingCertificate { get; internal set; }

        /// <summary>
        /// Gets the ICRUInvalidAddress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ICRUInvalidAddress { get; internal set; }

        /// <summary>
        /// Gets the ICRUNotSupported Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ICRUNotSupported { get; internal set; }

        /// <summary>
        /// Gets the IPv6ConfigurationError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo IPv6ConfigurationError { get; internal set; }

        /// <summary>
        /// Gets the ImportCertSuccessfuliLOResetinProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ImportCertSuccessfuliLOResetinProgress { get; internal set; }

        /// <summary>
        /// Gets the ImportCertSuccessful Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ImportCertSuccessful { get; internal set; }

        /// <summary>
        /// Gets the ImportCertificateFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ImportCertificateFailed { get; internal set; }

        /// <summary>
        /// Gets the ImportSSOParamError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ImportSSOParamError { get; internal set; }

        /// <summary>
        /// Gets the ImportSSOUriError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ImportSSOUriError { get; internal set; }

        /// <summary>
        /// Gets the IndicatorLedInvalidStateChange Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo IndicatorLedInvalidStateChange { get; internal set; }

        /// <summary>
        /// Gets the InstallSetWriteError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InstallSetWriteError { get; internal set; }

        /// <summary>
        /// Gets the InvalidConfigurationSpecifiedForFederation Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InvalidConfigurationSpecifiedForFederation { get; internal set; }

        /// <summary>
        /// Gets the InvalidEngineID Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InvalidEngineID { get; internal set; }

        /// <summary>
        /// Gets the InvalidIndex Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InvalidIndex { get; internal set; }

        /// <summary>
        /// Gets the InvalidLicenseKey Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InvalidLicenseKey { get; internal set; }

        /// <summary>
        /// Gets the InvalidOperationForAutoPowerOnState Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InvalidOperationForAutoPowerOnState { get; internal set; }

        /// <summary>
        /// Gets the InvalidOperationForSystemState Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InvalidOperationForSystemState { get; internal set; }

        /// <summary>
        /// Gets the InvalidPassphraseLength Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InvalidPassphraseLength { get; internal set; }

        /// <summary>
        /// Gets the InvalidPasswordLength Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InvalidPasswordLength { get; internal set; }

        /// <summary>
        /// Gets the LicenseKeyNotSupported Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo LicenseKeyNotSupported { get; internal set; }

        /// <summary>
        /// Gets the LicenseKeyRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo LicenseKeyRequired { get; internal set; }

        /// <summary>
        /// Gets the LicenseKeyDenied Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo LicenseKeyDenied { get; internal set; }

        /// <summary>
        /// Gets the LoginAttemptDelayed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo LoginAttemptDelayed { get; internal set; }

        /// <summary>
        /// Gets the LoginAttemptDelayedSeconds Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo LoginAttemptDelayedSeconds { get; internal set; }

        /// <summary>
        /// Gets the MaxProviders Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo MaxProviders { get; internal set; }

        /// <summary>
        /// Gets the MaxVirtualMediaConnectionEstablished Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo MaxVirtualMediaConnectionEstablished { get; internal set; }

        /// <summary>
        /// Gets the MembistVariablesNotSupported Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo MembistVariablesNotSupported { get; internal set; }

        /// <summary>
        /// Gets the NoEventSubscriptions Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NoEventSubscriptions { get; internal set; }

        /// <summary>
        /// Gets the NoPowerMetering Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NoPowerMetering { get; internal set; }

        /// <summary>
        /// Gets the NoSNMPAlertDestinationsConfigured Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NoSNMPAlertDestinationsConfigured { get; internal set; }

        /// <summary>
        /// Gets the NoSamples Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NoSamples { get; internal set; }

        /// <summary>
        /// Gets the NoScriptedVirtualMediaConnectionAvailable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NoScriptedVirtualMediaConnectionAvailable { get; internal set; }

        /// <summary>
        /// Gets the NoSpaceforDNSName Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NoSpaceforDNSName { get; internal set; }

        /// <summary>
        /// Gets the NoVirtualMediaConnectionAvailable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NoVirtualMediaConnectionAvailable { get; internal set; }

        /// <summary>
        /// Gets the NotSupportedOnNIC Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NotSupportedOnNIC { get; internal set; }

        /// <summary>
        /// Gets the NotValidIPAddrOrDNS Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NotValidIPAddrOrDNS { get; internal set; }

        /// <summary>
        /// Gets the NotValidIPAddress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NotValidIPAddress { get; internal set; }

        /// <summary>
        /// Gets the NotValidSubnetMask Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NotValidSubnetMask { get; internal set; }

        /// <summary>
        /// Gets the OperationWillCompleteAfterSystemPOST Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo OperationWillCompleteAfterSystemPOST { get; internal set; }

        /// <summary>
        /// Gets the PowerCapOACntrld Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerCapOACntrld { get; internal set; }

        /// <summary>
        /// Gets the PowerCapROMCntrld Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerCapROMCntrld { get; internal set; }

        /// <summary>
        /// Gets the PowerValueBadParam Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerValueBadParam { get; internal set; }

        /// <summary>
        /// Gets the PowerValueInvalidCalibrationData Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerValueInvalidCalibrationData { get; internal set; }

        /// <summary>
        /// Gets the PowerValueNotOptimal Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerValueNotOptimal { get; internal set; }

        /// <summary>
        /// Gets the PowerValueUnAvailable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerValueUnAvailable { get; internal set; }

        /// <summary>
        /// Gets the PowerValueUnSupported Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerValueUnSupported { get; internal set; }

        /// <summary>
        /// Gets the PowerRegulationNotDisable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerRegulationNotDisable { get; internal set; }

        /// <summary>
        /// Gets the ChassisPowerDataUnAvailable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ChassisPowerDataUnAvailable { get; internal set; }

        /// <summary>
        /// Gets the ApmPowerCapModeInUsed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ApmPowerCapModeInUsed { get; internal set; }

        /// <summary>
        /// Gets the NodeNotPresentInZone Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NodeNotPresentInZone { get; internal set; }

        /// <summary>
        /// Gets the CalibrateInProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo CalibrateInProgress { get; internal set; }

        /// <summary>
        /// Gets the NodeAssignedCrossRegion Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NodeAssignedCrossRegion { get; internal set; }

        /// <summary>
        /// Gets the ZonePowerLimitExceeded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ZonePowerLimitExceeded { get; internal set; }

        /// <summary>
        /// Gets the PowerLimitMayNotTakeEffect Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerLimitMayNotTakeEffect { get; internal set; }

        /// <summary>
        /// Gets the PowerSettingAdjustRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerSettingAdjustRequired { get; internal set; }

        /// <summary>
        /// Gets the PrimaryESKMServerAccessible Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PrimaryESKMServerAccessible { get; internal set; }

        /// <summary>
        /// Gets the PrimarySecondaryAddressesResolveToSameServer Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PrimarySecondaryAddressesResolveToSameServer { get; internal set; }

        /// <summary>
        /// Gets the PrimarySecondaryESKMServersAccessible Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PrimarySecondaryESKMServersAccessible { get; internal set; }

        /// <summary>
        /// Gets the PropertyNotSupported Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyNotSupported { get; internal set; }

        /// <summary>
        /// Gets the PropertyValueBadParam Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyValueBadParam { get; internal set; }

        /// <summary>
        /// Gets the PropertyValueRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyValueRequired { get; internal set; }

        /// <summary>
        /// Gets the RecoveryInstallSetRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo RecoveryInstallSetRequired { get; internal set; }

        /// <summary>
        /// Gets the RepairNotSupported Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo RepairNotSupported { get; internal set; }

        /// <summary>
        /// Gets the RequiredPropertyMissing Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo RequiredPropertyMissing { get; internal set; }

        /// <summary>
        /// Gets the ResourceBeingFlashed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceBeingFlashed { get; internal set; }

        /// <summary>
        /// Gets the ResourceInUseWithDetail Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceInUseWithDetail { get; internal set; }

        /// <summary>
        /// Gets the ResourceTemporarilyUnavailable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceTemporarilyUnavailable { get; internal set; }

        /// <summary>
        /// Gets the SMBIOSRecordNotFound Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SMBIOSRecordNotFound { get; internal set; }

        /// <summary>
        /// Gets the SNMPAlertDisabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SNMPAlertDisabled { get; internal set; }

        /// <summary>
        /// Gets the SNMPDisabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SNMPDisabled { get; internal set; }

        /// <summary>
        /// Gets the SNMPTestAlertFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SNMPTestAlertFailed { get; internal set; }

        /// <summary>
        /// Gets the SNTPConfigurationManagedByDHCPAndIsReadOnly Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SNTPConfigurationManagedByDHCPAndIsReadOnly { get; internal set; }

        /// <summary>
        /// Gets the SSOCertficateEmpty Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SSOCertficateEmpty { get; internal set; }

        /// <summary>
        /// Gets the SSOCertificateReadError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SSOCertificateReadError { get; internal set; }

        /// <summary>
        /// Gets the SSONoSpaceError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SSONoSpaceError { get; internal set; }

        /// <summary>
        /// Gets the SSORecordNotFound Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SSORecordNotFound { get; internal set; }

        /// <summary>
        /// Gets the SecondaryESKMServerAccessible Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SecondaryESKMServerAccessible { get; internal set; }

        /// <summary>
        /// Gets the SyslogFeatureDisabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SyslogFeatureDisabled { get; internal set; }

        /// <summary>
        /// Gets the SystemResetRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SystemResetRequired { get; internal set; }

        /// <summary>
        /// Gets the SystemPowerOffRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SystemPowerOffRequired { get; internal set; }

        /// <summary>
        /// Gets the TokenRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo TokenRequired { get; internal set; }

        /// <summary>
        /// Gets the UnableModifyRights Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnableModifyRights { get; internal set; }

        /// <summary>
        /// Gets the UnableToModifyDueToMissingComponent Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnableToModifyDueToMissingComponent { get; internal set; }

        /// <summary>
        /// Gets the UnableToModifyDuringSystemPOST Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnableToModifyDuringSystemPOST { get; internal set; }

        /// <summary>
        /// Gets the UnauthorizedLoginAttempt Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnauthorizedLoginAttempt { get; internal set; }

        /// <summary>
        /// Gets the UnsupportedOperation Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnsupportedOperation { get; internal set; }

        /// <summary>
        /// Gets the UnsupportedOperationInLegacyBootMode Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnsupportedOperationInLegacyBootMode { get; internal set; }

        /// <summary>
        /// Gets the UnsupportedOperationInSystemBIOS Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnsupportedOperationInSystemBIOS { get; internal set; }

        /// <summary>
        /// Gets the UnsupportedOperationInChassisVersion Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnsupportedOperationInChassisVersion { get; internal set; }

        /// <summary>
        /// Gets the UpdateBadParameter Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateBadParameter { get; internal set; }

        /// <summary>
        /// Gets the UpdateCancelled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateCancelled { get; internal set; }

        /// <summary>
        /// Gets the UpdateDependencyFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateDependencyFailure { get; internal set; }

        /// <summary>
        /// Gets the UpdateFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateFailed { get; internal set; }

        /// <summary>
        /// Gets the UpdateInPOST Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateInPOST { get; internal set; }

        /// <summary>
        /// Gets the UpdateInterrupted Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateInterrupted { get; internal set; }

        /// <summary>
        /// Gets the UpdateInvalidFile Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateInvalidFile { get; internal set; }

        /// <summary>
        /// Gets the UpdateInvalidOS Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateInvalidOS { get; internal set; }

        /// <summary>
        /// Gets the UpdateNotApplicable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateNotApplicable { get; internal set; }

        /// <summary>
        /// Gets the UpdateRepositoryUnavailable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateRepositoryUnavailable { get; internal set; }

        /// <summary>
        /// Gets the UpdateTaskQueueFull Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateTaskQueueFull { get; internal set; }

        /// <summary>
        /// Gets the UpdateTaskQueueWriteError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateTaskQueueWriteError { get; internal set; }

        /// <summary>
        /// Gets the UpdateTemporarilyUnavailable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateTemporarilyUnavailable { get; internal set; }

        /// <summary>
        /// Gets the UpdateWithPowerOff Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateWithPowerOff { get; internal set; }

        /// <summary>
        /// Gets the UpdateWithPowerOn Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateWithPowerOn { get; internal set; }

        /// <summary>
        /// Gets the AlreadyInProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AlreadyInProgress { get; internal set; }

        /// <summary>
        /// Gets the UserAlreadyExist Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UserAlreadyExist { get; internal set; }

        /// <summary>
        /// Gets the UserNameAlreadyExists Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UserNameAlreadyExists { get; internal set; }

        /// <summary>
        /// Gets the ArrayPropertyAlreadyExists Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ArrayPropertyAlreadyExists { get; internal set; }

        /// <summary>
        /// Gets the iLOResetAndSystemRebootRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo iLOResetAndSystemRebootRequired { get; internal set; }

        /// <summary>
        /// Gets the VirtualMediaIsDisabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo VirtualMediaIsDisabled { get; internal set; }

        /// <summary>
        /// Gets the InterfaceDisabledResetRequired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InterfaceDisabledResetRequired { get; internal set; }

        /// <summary>
        /// Gets the PropertyNotWritableOrUnknown Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PropertyNotWritableOrUnknown { get; internal set; }

        /// <summary>
        /// Gets the AlertDestinationAssociationError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AlertDestinationAssociationError { get; internal set; }

        /// <summary>
        /// Gets the ArrayPropertyValueBadParam Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ArrayPropertyValueBadParam { get; internal set; }

        /// <summary>
        /// Gets the BatteryBackupUnitSettingsDisabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo BatteryBackupUnitSettingsDisabled { get; internal set; }

        /// <summary>
        /// Gets the HardDriveZoneFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo HardDriveZoneFailure { get; internal set; }

        /// <summary>
        /// Gets the AdapterConfigurationChange Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AdapterConfigurationChange { get; internal set; }

        /// <summary>
        /// Gets the AutoShutdownCancelled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AutoShutdownCancelled { get; internal set; }

        /// <summary>
        /// Gets the AutoShutdownInitiated Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo AutoShutdownInitiated { get; internal set; }

        /// <summary>
        /// Gets the BatteryBackupUnitError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo BatteryBackupUnitError { get; internal set; }

        /// <summary>
        /// Gets the BatteryBackupUnitErrorRepaired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo BatteryBackupUnitErrorRepaired { get; internal set; }

        /// <summary>
        /// Gets the CorrectableOrUncorrectableMemoryErrors Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo CorrectableOrUncorrectableMemoryErrors { get; internal set; }

        /// <summary>
        /// Gets the DeviceDiscoveryStatus Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DeviceDiscoveryStatus { get; internal set; }

        /// <summary>
        /// Gets the DrvArrAcceleratorFlashMemoryNotAttached Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrAcceleratorFlashMemoryNotAttached { get; internal set; }

        /// <summary>
        /// Gets the DrvArrControllerFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrControllerFailed { get; internal set; }

        /// <summary>
        /// Gets the DrvArrControllerOK Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrControllerOK { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvBadConnect Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvBadConnect { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvErasing Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvErasing { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvExpanding Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvExpanding { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvFailed { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvMultiPathAccessDegraded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvMultiPathAccessDegraded { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvNewLogDrvKeyRekeyRequestReceived Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvNewLogDrvKeyRekeyRequestReceived { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvNoAccessEncryptedMissingKey Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvNoAccessEncryptedMissingKey { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvNoAccessEncryptedWithControllerEncryptionNotEnabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvNoAccessEncryptedWithControllerEncryptionNotEnabled { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvNotAvailable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvNotAvailable { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvOK Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvOK { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvOverheating Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvOverheating { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvPredictiveSpareRebuildReady Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvPredictiveSpareRebuildReady { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvQueuedForExpansion Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvQueuedForExpansion { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvRapidParityInitializationInProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvRapidParityInitializationInProgress { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvRapidParityInitializationPending Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvRapidParityInitializationPending { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvReadyRebuild Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvReadyRebuild { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvRebuilding Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvRebuilding { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvRecovering Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvRecovering { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvRekeyInProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvRekeyInProgress { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvShutdown Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvShutdown { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvUnconfigured Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvUnconfigured { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvUnencryptedToEncryptedTransformationInProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvUnencryptedToEncryptedTransformationInProgress { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvUnencryptedToEncryptedTransformationNotStarted Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvUnencryptedToEncryptedTransformationNotStarted { get; internal set; }

        /// <summary>
        /// Gets the DrvArrLogDrvWrongDrive Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrLogDrvWrongDrive { get; internal set; }

        /// <summary>
        /// Gets the DrvArrPhysDrvEraseDone Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrPhysDrvEraseDone { get; internal set; }

        /// <summary>
        /// Gets the DrvArrPhysDrvEraseQueued Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrPhysDrvEraseQueued { get; internal set; }

        /// <summary>
        /// Gets the DrvArrPhysDrvErasing Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrPhysDrvErasing { get; internal set; }

        /// <summary>
        /// Gets the DrvArrPhysDrvFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrPhysDrvFailed { get; internal set; }

        /// <summary>
        /// Gets the DrvArrPhysDrvNotAuthenticated Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrPhysDrvNotAuthenticated { get; internal set; }

        /// <summary>
        /// Gets the DrvArrPhysDrvOK Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrPhysDrvOK { get; internal set; }

        /// <summary>
        /// Gets the DrvArrPhysDrvPredictiveFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrPhysDrvPredictiveFailure { get; internal set; }

        /// <summary>
        /// Gets the DrvArrPhysDrvWearOut Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrPhysDrvWearOut { get; internal set; }

        /// <summary>
        /// Gets the DrvArrSolidStateDiskFiftySixDayThresholdPassed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrSolidStateDiskFiftySixDayThresholdPassed { get; internal set; }

        /// <summary>
        /// Gets the DrvArrSolidStateDiskFivePercentThresholdPassed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrSolidStateDiskFivePercentThresholdPassed { get; internal set; }

        /// <summary>
        /// Gets the DrvArrSolidStateDiskTwoPercentThresholdPassed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrSolidStateDiskTwoPercentThresholdPassed { get; internal set; }

        /// <summary>
        /// Gets the DrvArrSolidStateDiskWearOK Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrSolidStateDiskWearOK { get; internal set; }

        /// <summary>
        /// Gets the DrvArrSolidStateDiskWearOut Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrSolidStateDiskWearOut { get; internal set; }

        /// <summary>
        /// Gets the DrvArrSpareDriveActive Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrSpareDriveActive { get; internal set; }

        /// <summary>
        /// Gets the DrvArrSpareDriveBuilding Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrSpareDriveBuilding { get; internal set; }

        /// <summary>
        /// Gets the DrvArrSpareDriveFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrSpareDriveFailed { get; internal set; }

        /// <summary>
        /// Gets the DrvArrSpareDriveInactive Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrSpareDriveInactive { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardBadData Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardBadData { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardBatteryFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardBatteryFailed { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardEnabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardEnabled { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardInvalid Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardInvalid { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_BackupPowerSourceHotRemoved Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_BackupPowerSourceHotRemoved { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_BadMirrorData Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_BadMirrorData { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_BatteryNotSupported Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_BatteryNotSupported { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_CapacitorChargeLow Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_CapacitorChargeLow { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_CapacitorFailedToCharge Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_CapacitorFailedToCharge { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_ChargerCircuitFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_ChargerCircuitFailure { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_ConfigCommand Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_ConfigCommand { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_ExcessiveECCErrors Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_ExcessiveECCErrors { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_FlashBackedBackupFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_FlashBackedBackupFailed { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_FlashBackedHardwareFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_FlashBackedHardwareFailure { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_FlashBackedRestoreFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_FlashBackedRestoreFailed { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_IncompatibleCacheModule Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_IncompatibleCacheModule { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_NoCapacitorAttached Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_NoCapacitorAttached { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_NotEnoughBatteries Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_NotEnoughBatteries { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_NotSupportedByFirmware Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_NotSupportedByFirmware { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_PostECCErrors Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_PostECCErrors { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_ReadFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_ReadFailure { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardPermDisabled_WriteFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardPermDisabled_WriteFailure { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_BadConfiguration Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_BadConfiguration { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_BoardNotConnected Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_BoardNotConnected { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_DisableCommandIssued Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_DisableCommandIssued { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_ExpandInProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_ExpandInProgress { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_LowBatteryPower Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_LowBatteryPower { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_MegaCellNotCabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_MegaCellNotCabled { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_NoResourcesAvailable Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_NoResourcesAvailable { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_RAID_ADG_EnablerModuleMissing Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_RAID_ADG_EnablerModuleMissing { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_RedundantCacheFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_RedundantCacheFailure { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_RedundantLowBattery Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_RedundantLowBattery { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_RedundantSizeMismatch Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_RedundantSizeMismatch { get; internal set; }

        /// <summary>
        /// Gets the DrvArrayAccBoardTempDisabled_SnapshotInProgress Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo DrvArrayAccBoardTempDisabled_SnapshotInProgress { get; internal set; }

        /// <summary>
        /// Gets the FanDegraded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FanDegraded { get; internal set; }

        /// <summary>
        /// Gets the FanFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FanFailed { get; internal set; }

        /// <summary>
        /// Gets the FanInserted Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FanInserted { get; internal set; }

        /// <summary>
        /// Gets the FanRedundancyLost Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FanRedundancyLost { get; internal set; }

        /// <summary>
        /// Gets the FanRedundancyRestored Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FanRedundancyRestored { get; internal set; }

        /// <summary>
        /// Gets the FanRemoved Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FanRemoved { get; internal set; }

        /// <summary>
        /// Gets the FirmwareFlashStatusChanged Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FirmwareFlashStatusChanged { get; internal set; }

        /// <summary>
        /// Gets the FirmwareIntegrityScanComplete Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FirmwareIntegrityScanComplete { get; internal set; }

        /// <summary>
        /// Gets the FirmwareRecoveryRequest Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FirmwareRecoveryRequest { get; internal set; }

        /// <summary>
        /// Gets the FirmwareValidationAutoRepairFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FirmwareValidationAutoRepairFailed { get; internal set; }

        /// <summary>
        /// Gets the FirmwareValidationScanErrorRepaired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FirmwareValidationScanErrorRepaired { get; internal set; }

        /// <summary>
        /// Gets the FirmwareValidationScanFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo FirmwareValidationScanFailed { get; internal set; }

        /// <summary>
        /// Gets the HeNvdimmControllerFirmwareError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo HeNvdimmControllerFirmwareError { get; internal set; }

        /// <summary>
        /// Gets the HeNvdimmLifecycleWarning Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo HeNvdimmLifecycleWarning { get; internal set; }

        /// <summary>
        /// Gets the HeNvdimmSanitizationOk Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo HeNvdimmSanitizationOk { get; internal set; }

        /// <summary>
        /// Gets the HoodRemoved Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo HoodRemoved { get; internal set; }

        /// <summary>
        /// Gets the HoodRemovedOnPowerOff Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo HoodRemovedOnPowerOff { get; internal set; }

        /// <summary>
        /// Gets the HoodReplaced Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo HoodReplaced { get; internal set; }

        /// <summary>
        /// Gets the ILOToInsightRemoteSupportCommunicationFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ILOToInsightRemoteSupportCommunicationFailure { get; internal set; }

        /// <summary>
        /// Gets the IndicatorLEDStateChanged Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo IndicatorLEDStateChanged { get; internal set; }

        /// <summary>
        /// Gets the InterlockFailureErrorPowerOn Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InterlockFailureErrorPowerOn { get; internal set; }

        /// <summary>
        /// Gets the InterlockFailureErrorRuntime Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InterlockFailureErrorRuntime { get; internal set; }

        /// <summary>
        /// Gets the InterlockFailureErrorStandby Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InterlockFailureErrorStandby { get; internal set; }

        /// <summary>
        /// Gets the InterlockFailureErrorUnknown Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo InterlockFailureErrorUnknown { get; internal set; }

        /// <summary>
        /// Gets the IntrusionHWInstalled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo IntrusionHWInstalled { get; internal set; }

        /// <summary>
        /// Gets the IntrusionHWRemoved Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo IntrusionHWRemoved { get; internal set; }

        /// <summary>
        /// Gets the MirroredMemoryEngaged Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo MirroredMemoryEngaged { get; internal set; }

        /// <summary>
        /// Gets the NicConnectivityLost Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NicConnectivityLost { get; internal set; }

        /// <summary>
        /// Gets the NicConnectivityRestored Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NicConnectivityRestored { get; internal set; }

        /// <summary>
        /// Gets the NoPowerSupplyDetected Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NoPowerSupplyDetected { get; internal set; }

        /// <summary>
        /// Gets the NvdimmArmingError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmArmingError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmBackupError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmBackupError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmBackupPowerError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmBackupPowerError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmBatteryNotChargedwithNoWait Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmBatteryNotChargedwithNoWait { get; internal set; }

        /// <summary>
        /// Gets the NvdimmBatteryNotChargedwithWait Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmBatteryNotChargedwithWait { get; internal set; }

        /// <summary>
        /// Gets the NvdimmConfigurationError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmConfigurationError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmControllerError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmControllerError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmEraseError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmEraseError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmEventNotifyError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmEventNotifyError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmInitializationError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmInitializationError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmInterleaveOff Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmInterleaveOff { get; internal set; }

        /// <summary>
        /// Gets the NvdimmInterleaveOn Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmInterleaveOn { get; internal set; }

        /// <summary>
        /// Gets the NvdimmLogicalNvdimmError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmLogicalNvdimmError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmMemoryMapChanged Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmMemoryMapChanged { get; internal set; }

        /// <summary>
        /// Gets the NvdimmPersistantMemoryAddressError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmPersistantMemoryAddressError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmPersistencyLost Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmPersistencyLost { get; internal set; }

        /// <summary>
        /// Gets the NvdimmPersistencyRestored Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmPersistencyRestored { get; internal set; }

        /// <summary>
        /// Gets the NvdimmRestoreError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmRestoreError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmSanitizationError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmSanitizationError { get; internal set; }

        /// <summary>
        /// Gets the NvdimmUncorrectableMemoryError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo NvdimmUncorrectableMemoryError { get; internal set; }

        /// <summary>
        /// Gets the POSTErrorsOccurred Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo POSTErrorsOccurred { get; internal set; }

        /// <summary>
        /// Gets the PowerFailureCpuThermalTrip Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerFailureCpuThermalTrip { get; internal set; }

        /// <summary>
        /// Gets the PowerFailureErrorBadFuse Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerFailureErrorBadFuse { get; internal set; }

        /// <summary>
        /// Gets the PowerFailureErrorInputPowerLoss Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerFailureErrorInputPowerLoss { get; internal set; }

        /// <summary>
        /// Gets the PowerFailureErrorTempAboveCritical Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerFailureErrorTempAboveCritical { get; internal set; }

        /// <summary>
        /// Gets the PowerFailurePowerOn Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerFailurePowerOn { get; internal set; }

        /// <summary>
        /// Gets the PowerFailureRuntime Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerFailureRuntime { get; internal set; }

        /// <summary>
        /// Gets the PowerFailureStandby Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerFailureStandby { get; internal set; }

        /// <summary>
        /// Gets the PowerFailureUnknown Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerFailureUnknown { get; internal set; }

        /// <summary>
        /// Gets the PowerProtectionFault Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerProtectionFault { get; internal set; }

        /// <summary>
        /// Gets the PowerRedundancyLost Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerRedundancyLost { get; internal set; }

        /// <summary>
        /// Gets the PowerRedundancyRestored Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerRedundancyRestored { get; internal set; }

        /// <summary>
        /// Gets the PowerSupplyACPowerLoss Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerSupplyACPowerLoss { get; internal set; }

        /// <summary>
        /// Gets the PowerSupplyDegraded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerSupplyDegraded { get; internal set; }

        /// <summary>
        /// Gets the PowerSupplyFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerSupplyFailed { get; internal set; }

        /// <summary>
        /// Gets the PowerSupplyInserted Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerSupplyInserted { get; internal set; }

        /// <summary>
        /// Gets the PowerSupplyOK Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerSupplyOK { get; internal set; }

        /// <summary>
        /// Gets the PowerSupplyRemoved Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerSupplyRemoved { get; internal set; }

        /// <summary>
        /// Gets the PowerThresholdBreach Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PowerThresholdBreach { get; internal set; }

        /// <summary>
        /// Gets the ProcessorStatusDegraded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ProcessorStatusDegraded { get; internal set; }

        /// <summary>
        /// Gets the ProcessorStatusDisabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ProcessorStatusDisabled { get; internal set; }

        /// <summary>
        /// Gets the ProcessorStatusFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ProcessorStatusFailed { get; internal set; }

        /// <summary>
        /// Gets the ProcessorStatusOK Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ProcessorStatusOK { get; internal set; }

        /// <summary>
        /// Gets the ProcessorStatusUnknown Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ProcessorStatusUnknown { get; internal set; }

        /// <summary>
        /// Gets the PwrSupplyError Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PwrSupplyError { get; internal set; }

        /// <summary>
        /// Gets the PwrSupplyErrorRepaired Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo PwrSupplyErrorRepaired { get; internal set; }

        /// <summary>
        /// Gets the ResourceAdded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceAdded { get; internal set; }

        /// <summary>
        /// Gets the ResourceRemoved Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceRemoved { get; internal set; }

        /// <summary>
        /// Gets the ResourceStatusChanged Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceStatusChanged { get; internal set; }

        /// <summary>
        /// Gets the ResourceUpdated Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ResourceUpdated { get; internal set; }

        /// <summary>
        /// Gets the SNMPAuthenticationFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SNMPAuthenticationFailure { get; internal set; }

        /// <summary>
        /// Gets the SecurityOverrideDisengaged Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SecurityOverrideDisengaged { get; internal set; }

        /// <summary>
        /// Gets the SecurityOverrideEngaged Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SecurityOverrideEngaged { get; internal set; }

        /// <summary>
        /// Gets the ServerHardwareSignatureChanged Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServerHardwareSignatureChanged { get; internal set; }

        /// <summary>
        /// Gets the ServerOperational Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServerOperational { get; internal set; }

        /// <summary>
        /// Gets the ServerPostComplete Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServerPostComplete { get; internal set; }

        /// <summary>
        /// Gets the ServerPostDiscoveryComplete Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServerPostDiscoveryComplete { get; internal set; }

        /// <summary>
        /// Gets the ServerPowerOnFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServerPowerOnFailure { get; internal set; }

        /// <summary>
        /// Gets the ServerPoweredOff Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServerPoweredOff { get; internal set; }

        /// <summary>
        /// Gets the ServerPoweredOn Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServerPoweredOn { get; internal set; }

        /// <summary>
        /// Gets the ServerResetDetected Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ServerResetDetected { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemFanDegraded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemFanDegraded { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemFanFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemFanFailed { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemFanOK Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemFanOK { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemNoFan Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemNoFan { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemNoPwrSupply Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemNoPwrSupply { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemNoTemperature Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemNoTemperature { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemPwrSupplyDegraded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemPwrSupplyDegraded { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemPwrSupplyOK Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemPwrSupplyOK { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemTemperatureDegraded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemTemperatureDegraded { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemTemperatureFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemTemperatureFailed { get; internal set; }

        /// <summary>
        /// Gets the StorageSystemTemperatureOK Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo StorageSystemTemperatureOK { get; internal set; }

        /// <summary>
        /// Gets the SystemBatteryFailed Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SystemBatteryFailed { get; internal set; }

        /// <summary>
        /// Gets the SystemBatteryRemoved Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SystemBatteryRemoved { get; internal set; }

        /// <summary>
        /// Gets the SystemPowerAllocationNotOptimized Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SystemPowerAllocationNotOptimized { get; internal set; }

        /// <summary>
        /// Gets the SystemPowerOnDenied Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo SystemPowerOnDenied { get; internal set; }

        /// <summary>
        /// Gets the TestAlert Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo TestAlert { get; internal set; }

        /// <summary>
        /// Gets the ThermalStatusDegradedSysContinue Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ThermalStatusDegradedSysContinue { get; internal set; }

        /// <summary>
        /// Gets the ThermalStatusDegradedSysShutdown Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ThermalStatusDegradedSysShutdown { get; internal set; }

        /// <summary>
        /// Gets the ThermalStatusFailure Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ThermalStatusFailure { get; internal set; }

        /// <summary>
        /// Gets the ThermalStatusOK Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo ThermalStatusOK { get; internal set; }

        /// <summary>
        /// Gets the UnauthorizedLoginAttempts Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UnauthorizedLoginAttempts { get; internal set; }

        /// <summary>
        /// Gets the UpdateTaskStateChanged Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo UpdateTaskStateChanged { get; internal set; }

        /// <summary>
        /// Gets the iLODriveComponentAdded Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo iLODriveComponentAdded { get; internal set; }

        /// <summary>
        /// Gets the iLOReset Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo iLOReset { get; internal set; }

        /// <summary>
        /// Gets the iLORestServicesStarted Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo iLORestServicesStarted { get; internal set; }

        /// <summary>
        /// Gets the iLOServicePortIsDisabled Message Config.
        /// </summary>
        [JsonProperty]
        public MessageIDInfo iLOServicePortIsDisabled { get; internal set; }

        #endregion

    }

    #endregion
}
