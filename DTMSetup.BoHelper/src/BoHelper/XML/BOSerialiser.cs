/*
 * Generic XML helpers for the setup data types, built on XmlSerializer: SerialiseObject writes an
 * object as UTF-8 text, and DeserialiseObject reads text back into a given type. Both swallow
 * serializer errors and fall back to an empty string or default(T). Callers therefore detect
 * failure from the result, not from an exception.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace DTMSetup.BoHelper.XML
{
    public static class BOSerialiser
    {
        /// <summary>
        /// Bound to the prefix "setuptypes" in every document that SerialiseObject writes.
        /// </summary>
        public const string TypesNamespace = "http://schemas.codewrights.biz/setup-tooling/types";

        public static string SerialiseObject<T>(this T objectToSerialize)
        {
            var serialized = string.Empty;

            T unInitialized = default(T);
            // A value equal to default(T) yields an empty string, for example 0 for an int. Equals
            // is called on the argument itself outside the try, so a null reference throws
            // NullReferenceException here.
            if (!objectToSerialize.Equals(unInitialized))
            {
                // The runtime type is used, so a derived instance is written with its own members.
                var xmlSerializer = new XmlSerializer(objectToSerialize.GetType());

                // Add namespaces to Xml Serializer
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add("setuptypes", TypesNamespace);
                try
                {
                    using (var serialisedData = new MemoryStream())
                    {
                        // Output is UTF-8 without a byte-order mark, indented, with each attribute
                        // on its own line.
                        using (XmlWriter xml = XmlWriter.Create(serialisedData,
                                               new XmlWriterSettings
                                               {
                                                   Encoding = new UTF8Encoding(false),
                                                   Indent = true,
                                                   NewLineOnAttributes = true
                                               }))
                        {
                            xmlSerializer.Serialize(xml, objectToSerialize, namespaces);
                            serialized = Encoding.UTF8.GetString(serialisedData.ToArray());
                        }
                    }
                }
                catch
                {
                    // eat exception and return unserialized string
                }
            }
            return serialized;
        }

        public static T DeserialiseObject<T>(string objectToDeserialize)
        {
            T result = default(T);

            // Null or empty input returns default(T) without creating a serializer.
            if (!string.IsNullOrEmpty(objectToDeserialize))
            {
                var xmlSerializer = new XmlSerializer(typeof(T));

                try
                {
                    using (var deserializedData = new MemoryStream(Encoding.UTF8.GetBytes(objectToDeserialize)))
                    {
                        // Whitespace and comments are skipped, and ConformanceLevel.Auto accepts
                        // either a whole document or a fragment.
                        using (var xmlReader = XmlReader.Create(deserializedData, new XmlReaderSettings() { IgnoreWhitespace = true, IgnoreComments = true, ConformanceLevel = ConformanceLevel.Auto }))
                        {
                            result = (T)xmlSerializer.Deserialize(xmlReader);
                        }
                    }
                }
                catch
                {
                    // eat exception and return default value
                }
            }
            return result;
        }
    }
}
