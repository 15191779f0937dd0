namespace DRARORO.Framework.Core
{
    /// <summary>
    /// Defines the available CustomExceptions that users may throw during normal Cmdlet execution.
    /// </summary>
    public enum CustomException
    {
        /// <summary>
        /// Thrown when the ICommunicationModel Interface has not been implemented propertly in a device-specific DLL.
        /// </summary>
        ICommunicationModelNotImplementedException,

        /// <summary>
        /// Thrown wehn the ICommunicationFactory has not been implemented properly in a device-specific DLL.
        /// </summary>
        ICommunicationFactoryNotImplementedException,
       
        /// <summary>
        /// Thrown when the DeviceSpecificImplementationBase class has not been implemented properly in a device-specific DLL.
        /// </summary>
        CommunicationFactoryClassNotImplementedException,

        /// <summary>
        /// Thrown when an exception type occurs that has not been defined under the enum and not caught explicitly in code.
        /// </summary>
        UnknownDeviceSpecificException
    }
}
