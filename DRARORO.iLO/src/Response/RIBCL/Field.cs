/*
 * Pairs a name with a string value; ToString returns only the type name.
 */
namespace DRARORO.iLO.Response.RIBCL
{
    public class Field
    {
        public string Name { get; internal set; }

        public string Value { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

}
