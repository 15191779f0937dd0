namespace DRARORO.Data.iLOConnector.HTTP
{
    /// <summary>
    /// Different Target URL Types
    /// </summary>
    public enum TargetURLType
    {
        /// <summary>
        /// Relative URL
        /// </summary>
        Relative,

        /// <summary>
        /// Absolute URL
        /// </summary>
        Absolute,

        /// <summary>
        /// Names the callers use: every one of them is given a relative @odata.id, except ManagerURI.
        /// </summary>
        REL_PATH = Relative,
        RelativeUrl = Relative,
        ODataId = Relative,
        RedfishURL = Relative,
        ResourceDirectory = Relative,
        INTERMEDIATE = Relative,
        Target = Relative,
        UserSpecified = Relative,
        AbsoluteAddressing = Relative,
        ManagerURI = Absolute
    }
}
