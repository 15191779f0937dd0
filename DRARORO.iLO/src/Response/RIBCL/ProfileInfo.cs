/*
 * Profile apply results and profile listings: ProfileApplyResult holds an array of Item, and
 * ProfileInfo holds a list of Profile descriptions. Setters on ProfileInfo, Item and Profile are
 * public, unlike ProfileApplyResult's internal one.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class ProfileApplyResult : ReturnStatus
    {
        public Item[] Result { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    public class Item
    {
        public string File { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Return is an sbyte, so it only holds -128 to 127.
        /// </summary>
        public sbyte Return { get; set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class ProfileInfo : ReturnStatus
    {
        public Profile[] ProfileDescriptionList { get; set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    public class Profile
    {
        public string BLOBName { get; set; }

        public string BLOBNameSpace { get; set; }

        public string ProfileDescription { get; set; }

        public string ProfileDescriptionName { get; set; }

        public string ProfileName { get; set; }

        public string ProfileSchema { get; set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
