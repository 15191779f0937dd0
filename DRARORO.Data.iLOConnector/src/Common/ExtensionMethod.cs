using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DRARORO.Data.iLOConnector.Common
{
    public static class ExtensionMethod
    {
        /// <summary>
        /// Determines whether string is a valid JSON object.
        /// </summary>
        /// <param name="s">The input string.</param>
        /// <returns>Returns boolean value. True, if string is valid JSON object. False, otherwise, </returns>
        public static bool IsValidJSON(this string s)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    JToken tokenized = JToken.Parse(s);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (JsonReaderException)
            {
                return false;
            }
        }
    }
}
