/*
 * XML root for a flat set of name/value pairs: each is a <Property> element straight under the
 * root, with Name and Value as attributes.
 */
using System.Xml.Serialization;

namespace DTMSetup.BoHelper.XML.Properties
{
    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    [XmlRoot(Namespace = BOSerialiser.TypesNamespace, IsNullable = false)]
    public class ContainerProperties
    {
        [XmlElement("Property")]
        public PropertyType[] Properties { get; set; }
    }

    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    public class PropertyType
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }
}
