/*
 * Holds one IPv4 static route, with destination, mask and gateway all as strings; ToString gives
 * only the type name.
 */
namespace DRARORO.iLO.Response.RIBCL
{
    public class IPv4StaticRoute
    {
        public string Destination { get; internal set; }

        public string Mask { get; internal set; }

        public string Gateway { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
