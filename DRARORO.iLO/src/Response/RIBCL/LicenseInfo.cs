/*
 * License query result: four string fields on top of ReturnStatus, including the key and install
 * date kept as strings.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class LicenseInfo : ReturnStatus
    {
        public string License { get; internal set; }

        public string LicenseKey { get; internal set; }

        public string LicenseInstallDate { get; internal set; }

        public string LicenseClass { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
