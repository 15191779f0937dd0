/*
 * Converts between objects and XML text with XmlSerializer. Deserialize reads a string through an
 * XmlReader into T, and Serialize writes an object into a string.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DRARORO.iLO.Common
{
    /// <summary>
    /// This class is wrapper for XMLSerializer, to serialize and deserialize XML to Object and vice-versa respectively
    /// </summary>
    internal class XMLSerializer
    {
        internal static T Deserialize<T>(string input) where T : class
        {
            XmlSerializer ser = new XmlSerializer(typeof(T));

            using (StringReader sr = new StringReader(input))
            {
                var reader = XmlReader.Create(sr);
                // Malformed XML or a root element that does not match T makes
                // XmlSerializer.Deserialize throw InvalidOperationException.
                return (T)ser.Deserialize(reader);
            }
        }

        internal static string Serialize<T>(T ObjectToSerialize)
        {
            // Uses the runtime type rather than T, so an instance passed as its base type is
            // serialized with its own members; a null argument throws here.
            XmlSerializer xmlSerializer = new XmlSerializer(ObjectToSerialize.GetType());

            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, ObjectToSerialize);
                return textWriter.ToString();
            }
        }
    }
}
