using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// The Mount-HPEiLOVirtualMedia cmdlet mounts a virtual media image and presents it to the host as a generic USB device.
    ///
    /// This cmdlet performs a single-step operation which completes all of these tasks:
    /// Mounts virtual media into a server over a Network File System (NFS) shared folder.
    /// Saves virtual media information to the iLO non-volatile storage.
    /// Presents the media to the host as a USB generic device.
    /// Supported image file suffixes for Virtual Media are ISO and IMG.
    /// The image contents will be presented to the host as a CD or DVD-ROM drive for ISO images,
    /// as a floppy drive for IMG images, or as a USB generic drive for a DVD or CD-ROM drive.
    /// Valid shared network locations used for Virtual media images include:
    ///
    /// NFS share addresses, for example: nfs://SERVER/IMAGEPATH/IMAGENAME.ISO
    /// CIFS share addresses, for example: cifs://SERVER/SHARE/IMAGEPATH/IMAGENAME.IMG
    /// A local or URL path to an image on the Client, for example: C:/IMAGEPATH/IMAGENAME.ISO
    /// </summary>
    ///
    [Cmdlet("Mount", "HPEiLOVirtualMedia", ConfirmImpact = ConfirmImpact.None) , Product (Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true,
        TargetIdentifier = new string[] { "Connection" })]
    public class MountHPEiLOVirtualMedia : CmdletBase
    {
        #region Parameters

        // Replicate handling spreads each array entry across the records built for the
        // connections, so every connection gets its own record.
        private Connection[] m_Connection;
        /// <summary>
        /// This parameter describes the iLO connection object that identifies the current management processor.
        /// Use Connect-HPEiLO to generate an iLO connection object.
        /// </summary>
        ///
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public Response.Connection[] Connection { get => m_Connection; set => m_Connection = value; }
        private string[] m_ImageURL;
        /// <summary>
        /// URL to the virtual media image. The URL types supported are NFS, CIFS and HTTP. Images must have a .iso extension (CD) or .img extension (Floppy).
        /// </summary>
        ///
        [Parameter(Mandatory = true, ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public string[] ImageURL { get => m_ImageURL; set => m_ImageURL = value; }
        // Each entry must be CD, Floppy, USBStick or DVD in any letter case; Replicate pairs the
        // entries with the connections in the same way as ImageURL.
        private string[] m_Device;
        /// <summary>
        /// The virtual media device type the image is mounted as.
        /// </summary>
        ///
        [Parameter(Mandatory = true,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet(new string[] {"CD", "Floppy", "USBStick", "DVD"}, IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]


        public string[] Device { get => m_Device; set => m_Device = value; }
        private string m_OutputType = "Object";
        /// <summary>
        /// This parameter identifies the desired format of the output associated with this command.
        /// Where "Object" is the constructed object of the returned data, "RawRequest" is the original URL request constructed by this command,
        /// and "RawResponse" is the original XML response from iLO associated with the original URL request.
        /// </summary>
        ///
        [Parameter(Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet(new string[] {"Object", "RawRequest", "RawResponse"}, IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]
        public string OutputType { get => m_OutputType; set => m_OutputType = value; }
        private bool m_Force = false;
        /// <summary>
        /// This parameter designates whether to execute the provided command with the "-Confirm" flag on.
        /// If true "-Confirm" flag is turned off, if false "-Confirm" flag is turned on.
        /// </summary>
        ///
        [Parameter(Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public SwitchParameter Force { get => (SwitchParameter) m_Force; set => m_Force = value; }

        #endregion Parameters

        #region Variables

        private SecurityProtocolManager securityProtocolMgr;

        #endregion Variables

        #region Command Processing Methods

        /// <summary>
        /// This method is the cmdlets first level of execution.
        /// It perform all action which should happen before the command processes any/all records.
        /// </summary>
        ///
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is created once per command run, before any record is processed, and
            // EndCommand resets it; EndCommand therefore depends on BeginCommand having run first.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This method is the cmdlets fourth level of execution.
        /// It perform all action which should be performed before building the data processing code package for this specific command against a specific recrod in the queue.
        /// </summary>
        ///
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            bool returnValue = true;
            DRARORO.iLO.Response.ReturnStatus returnStatus = null;

            // The "as" cast yields null when the Connection entry is not a Connection, and the
            // next line would then throw on the null reference.
            Connection connection = cmdletRecord.Parameters[iLO.Common.CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            // Only RIBCL connections get the extra DeviceBootOption entry; other protocol types
            // leave the record's parameters as given.
            if (connection.ConnectionType == iLO.Communication.CommunicationProtocolType.RIBCL)
            {
                // Add throws if DeviceBootOption is already in the parameter dictionary, so this
                // step relies on no earlier stage having set that key. The value is the same
                // object the Device parameter holds, for example "CD", so the boot option always
                // matches the mounted device.
                cmdletRecord.Parameters.Add(iLO.Common.CmdletParameter.VirtualMedia.DeviceBootOption.ToString(), cmdletRecord.Parameters[iLO.Common.CmdletParameter.VirtualMedia.Device.ToString()]);
            }

            // Returning true with a null status lets every record go on to processing; this method
            // never rejects a record, it only adds the boot option for RIBCL connections.
            return new Tuple<bool, object>(returnValue, returnStatus);
        }

        /// <summary>
        /// This method is the cmdlets sixth and last level of execution.
        /// It perform all action which should be performed after the command processes all records.
        /// </summary>
        ///
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This restores the security protocol that BeginCommand changed. It is reached only
            // through the normal end of the command, so a run that stops before EndCommand leaves
            // the change in place.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion Command Processing Methods
    }
}
