namespace DRARORO.Framework.Core
{
    using System;

    /// <summary>
    /// Signifies exception that is thrown when a communication model is not implemented
    /// </summary>
    [Serializable]
    public class ICommunicationModelNotImplementedException : Exception
    {
        /// <summary>
        /// Default ICommunicationModelNotImplementedException Constructor
        /// </summary>
        internal ICommunicationModelNotImplementedException()
            : base(FrameworkResourceStringHandler.GetString("MSG_ICOMMUNICATION_MODEL_NOT_IMPLEMENTED_EXCEPTION"))
        {
        }

        /// <summary>
        /// Parameterized ICommunicationModelNotImplementedException Constructor with a Message as argument
        /// </summary>
        /// <param name="Message"> Message to be displayed when exception is thrown</param>
        internal ICommunicationModelNotImplementedException(String Message)
            : base(FrameworkResourceStringHandler.GetString("MSG_ICOMMUNICATION_MODEL_NOT_IMPLEMENTED_EXCEPTION") + Environment.NewLine + Message)
        {
        }
    }

    /// <summary>
    /// Signifies exception that is thrown when the communication factory interface is not implemented
    /// </summary>
    [Serializable]
    public class ICommunicationFactoryNotImplementedException : Exception
    {
        /// <summary>
        /// Default ICommunicationFactoryNotImplementedException Constructor
        /// </summary>
        internal ICommunicationFactoryNotImplementedException()
            : base(FrameworkResourceStringHandler.GetString("MSG_ICOMMUNICATION_FACTORY_NOT_IMPLEMENTED_EXCEPTION"))
        {
        }
    }

    /// <summary>
    /// Signifies exception that is thrown when the communication factory class is not implemented
    /// </summary>
    [Serializable]
    public class CommunicationFactoryClassNotImplementedException : Exception
    {
        /// <summary>
        /// Default CommunicationFactoryClassNotImplementedException Constructor
        /// </summary>
        internal CommunicationFactoryClassNotImplementedException()
            : base(FrameworkResourceStringHandler.GetString("MSG_COMMUNICATION_FACTORY_CLASS_NOT_IMPLEMENTED_EXCEPTION"))
        {
        }
    }

    /// <summary>
    /// Signifies exception that is thrown when device specific workset fails
    /// </summary>
    [Serializable]
    public class UnknownDeviceSpecificException : Exception
    {
        /// <summary>
        /// Default UnknownDeviceSpecificException Constructor
        /// </summary>
        internal UnknownDeviceSpecificException()
            : base(FrameworkResourceStringHandler.GetString("MSG_UNKNOWN_DEVICE_SPECIFIC_EXCEPTION"))
        {
        }

        /// <summary>
        /// Parameterized UnknownDeviceSpecificException Constructor with a Message as argument
        /// </summary>
        /// <param name="Message"> Message to be displayed when exception is thrown</param>
        internal UnknownDeviceSpecificException(String Message)
            : base(FrameworkResourceStringHandler.GetString("MSG_UNKNOWN_DEVICE_SPECIFIC_EXCEPTION") + Environment.NewLine + Message)
        {
        }
    }
}
