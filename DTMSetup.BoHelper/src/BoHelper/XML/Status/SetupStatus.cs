/*
 * Result of a setup step as XML: Classification is written as the attribute text Success or
 * Failure, and InnerException, a child element carrying the failure's Message, is left out when
 * null.
 */
using System.Xml.Serialization;

namespace DTMSetup.BoHelper.XML.Status
{
    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    [XmlRoot(Namespace = BOSerialiser.TypesNamespace, IsNullable = false)]
    public class SetupStatus
    {
        [XmlAttribute]
        public SetupStatusClassification Classification { get; set; }

        public SetupStatusInnerException InnerException { get; set; }
    }

    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    public class SetupStatusInnerException
    {
        [XmlAttribute]
        public string Message { get; set; }
    }

    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    public enum SetupStatusClassification
    {
        Success,
        Failure
    }
}
