using System.Management.Automation;
using DRARORO.Framework.Logging;
using DRARORO.Framework.Core;


namespace DRARORO.iLO.Cmdlet.Util.Logging
{
    /// <summary>
    /// This cmdlet is used to disable logging
    /// </summary>
    [CmdletAttribute("Disable", "HPEiLOLog")]
    public class DisableHPEiLOLog : PSCmdlet
    {

        /// <summary>
        /// In the constructor, we are going to disable logging 
        /// </summary>
        public DisableHPEiLOLog()
        {
            // Logging is turned off as soon as the cmdlet object is constructed, before any
            // parameter binding or processing.
            Logger.DisableLogging();
        }


        protected override void  ProcessRecord()
        {
            WriteObject(FrameworkResourceStringHandler.GetString("MSG_LOGGING_DISABLED"));            
        }
    }


}
