/*
 * Typed wrapper around BOSerialiser for ContainerProperties, the document PropertyHelper builds; a
 * failed read gives null and a failed write gives an empty string, with no exception.
 */
using System.Xml.Serialization;

namespace DTMSetup.BoHelper.XML.Properties
{
    public class PropertySerializer
    {
        public static ContainerProperties Deserialize(string xmlProperty)
        {
            ContainerProperties result = null;
            try
            {
                result = BOSerialiser.DeserialiseObject<ContainerProperties>(xmlProperty);
            }
            catch { }

            return result;
        }

        public static string Serialize(ContainerProperties property)
        {
            string result = string.Empty;
            try
            {
                result = property.SerialiseObject<ContainerProperties>();
            }
            catch { }

            return result;
        }
    }
}
