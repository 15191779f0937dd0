/*
 * Holds the directory groups from a RIBCL response as an array of GroupAccountInfo, on top of
 * ReturnStatus.
 */
namespace DRARORO.iLO.Response.RIBCL
{
    public class DirectoryGroupInfo : ReturnStatus
    {
        public GroupAccountInfo[] GroupAccountInfo { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
