namespace DRARORO.Framework.Core
{
    /// <summary>
    /// Defines the return types for whether an extension type has been wired up on the target Cmdlet.
    /// </summary>
    public enum ExtensibilityType
    {
        /// <summary>
        /// None means no extension is wired up on the cmdlet.
        /// </summary>
        None,
        DeviceImplemented,
        DefaultIPExtension
    }
}
