/*
 * Declares the Get-HPEiLOServerInfo cmdlet, which implements both the RIBCL (iLO4) and Redfish
 * server-info processing interfaces. This part holds only the tag strings, regex patterns and
 * fields for that work, with a separate AutoMapper configuration for each protocol.
 */
using System.Management.Automation;
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;

namespace DRARORO.iLO.Cmdlet
{
    #region Cmdlet to retrieve Server Information

    [Cmdlet(VerbsCommon.Get, "HPEiLOServerInfo", SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false, ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public partial class GetHPEiLOServerInfo : DRARORO.Framework.Core.CmdletBase,
                            IProcessRIBCL<DRARORO.iLO.Response.RIBCL.iLO4.ServerInfo>,
                            IProcessRedfish<DRARORO.iLO.Response.Redfish.ServerInfo>
    {
        #region Constants
        // The \\d+ needs at least one digit, so this matches numbered tags such as </CPU_0> or
        // </CPU_12> but never the bare </CPU> below.
        private const string RegexCPUTag = "</CPU_\\d+>";
        private const string CPUTag = "</CPU>";
        // Opening-tag prefix of the same numbered CPU elements.
        private const string SplitString = "<CPU_";

        private const string Internal = "Internal";
        private const string Cache = "Cache";
        
        private const string Power = "Power";
        // Holds no regex metacharacters, so it matches only this exact text: a self-closing
        // element followed at once by the POWER_SUPPLIES element's REDUNDANCY attribute.
        private const string RegexPowerSupplyTag = "/><POWER_SUPPLIES REDUNDANCY";
        
        private const string RegexFanTag = "/><FANS REDUNDANCY";

        private const string Redundancy = "REDUNDANCY";
        
        private const string Health = "Health";

        private const string NIC = "NIC";

        // There is no closing '>', so a tag with attributes such as <INDEX_3 ...> still matches.
        private const string RegexIndexStartTag = "<INDEX_\\d+";

        private const string RegexIndexEndTag = "</INDEX_\\d+";

        private const string IndexStartTag = "<INDEX";

        private const string IndexEndTag = "</INDEX";

        private const string GetEmbeddedHealth = "</GET_EMBEDDED_HEALTH_DATA>";

        #endregion Constants

        // if there are more than one connection is provided
        DRARORO.iLO.Response.Connection[] m_Connection;

        // Readonly, so it is assigned only here or in a constructor.
        readonly MapperConfiguration mapperConfigRIBCL;
        
        readonly MapperConfiguration mapperConfigRedfish;

        // The configuration delegates the constructor builds once for all instances.
        static System.Action<IMapperConfigurationExpression> ribclMappingDelegate, redfishMappingDelegate;

        private SecurityProtocolManager securityProtocolMgr;
    }
    #endregion Cmdlet to retrieve Server Information
}
