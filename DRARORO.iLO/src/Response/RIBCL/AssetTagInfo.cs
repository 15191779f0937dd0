/*
 * Carries the asset tag from a RIBCL response, on top of its ReturnStatus base.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class AssetTagInfo : ReturnStatus
    {
        public string AssetTag {get; internal set;}

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
