/*
 * Holds the federation groups from a RIBCL response, on top of ReturnStatus.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class FederationGroupList : ReturnStatus
    {
        public FederationGroup[] FederationGroup { get; internal set; }
    }
}
