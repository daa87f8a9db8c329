/*
 * Round-trips objects through XML strings with XmlSerializer, writing and reading in memory.
 */
using System.IO;
using System.Xml.Serialization;

namespace ElreBex.Shared.Data
{
    public static class SerializationUtils
    {
        public static string SerializeObject<T>(this T toSerialize)
        {
            // The runtime type is used rather than T, so a derived instance serializes with its
            // own members; a null argument fails at this call.
            var xmlSerializer = new XmlSerializer(toSerialize.GetType());
            var textWriter = new StringWriter();

            xmlSerializer.Serialize(textWriter, toSerialize);
            return textWriter.ToString();
        }

        public static T DeserializeObject<T>(this string toDeserialize)
        {
            // Reading uses T itself, so the XML must be what XmlSerializer produces for T.
            var xmlSerializer = new XmlSerializer(typeof (T));
            var textReader = new StringReader(toDeserialize);

            return (T)xmlSerializer.Deserialize(textReader);
        }
    }
}
