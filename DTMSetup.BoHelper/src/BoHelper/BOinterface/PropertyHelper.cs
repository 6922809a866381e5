/*
 * Builds the XML for a single container property: the key and value become one PropertyType inside
 * a ContainerProperties. PropertySerializer turns this into a string, or into an empty string if
 * serialization fails.
 */
using System.Collections.Generic;
using DTMSetup.BoHelper.XML.Properties;

namespace DTMSetup.BoHelper.BOinterface
{
    public class PropertyHelper
    {
        public static string BuildContainerProperty(string key, string value)
        {
            var properties = new List<PropertyType>();
            var property = new PropertyType();
            property.Name = key;
            property.Value = value;
            properties.Add(property);

            var container = new ContainerProperties();
            container.Properties = properties.ToArray();

            return PropertySerializer.Serialize(container);
        }
    }
}
