/*
 * XmlSerializer shapes of the feature list. A FeatureList root holds features, and each feature
 * holds package items with a current state, an optional chosen new state, sizes, a version and
 * name/value properties. The root also holds a summary of disk space and of packages to remove.
 * Notification is a second root, for one progress message. Every type uses
 * BOSerialiser.TypesNamespace, so these elements share one XML namespace with ContainerProperties.
 */
using System.Xml.Serialization;
using DTMSetup.BoHelper.XML.Properties;

namespace DTMSetup.BoHelper.XML.Features
{
    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    [XmlRoot(Namespace = BOSerialiser.TypesNamespace, IsNullable = false)]
    public class FeatureList
    {
        /// <summary>
        /// Each feature is a &lt;Feature&gt; element directly under the root, with no wrapping
        /// element; FeatureItem below is written the same way.
        /// </summary>
        [XmlElement("Feature")]
        public FeatureListFeature[] Feature { get; set; }

        /// <summary>
        /// Written as a child element and left out when null; a list without &lt;Summary&gt; reads
        /// back with a null Summary.
        /// </summary>
        public FeatureListSummary Summary { get; set; }
    }

    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    public class FeatureListFeature
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("FeatureItem")]
        public PackagePropertiesType[] FeatureItem { get; set; }
    }

    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    public class FeatureListSummary
    {
        /// <summary>
        /// Bytes that the new states take (negative where they free space)
        /// </summary>
        [XmlAttribute]
        public long TotalDiskSpace { get; set; }

        [XmlAttribute]
        public int NumberOfPackagesToRemove { get; set; }

        [XmlElement("DeployedDiskSpace")]
        public RequiredDiskSpaceTypeLocation[] DeployedDiskSpace { get; set; }
    }

    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    public class RequiredDiskSpaceTypeLocation
    {
        [XmlAttribute]
        public string Path { get; set; }

        [XmlAttribute]
        public long Size { get; set; }
    }

    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    public class PackagePropertiesType
    {
        /// <summary>
        /// State has no Specified flag, so it is always written as the enum member's name, for
        /// example State="Available"; renaming a member changes the XML.
        /// </summary>
        [XmlAttribute]
        public PackageStateType State { get; set; }

        [XmlAttribute]
        public PackageStateType NewState { get; set; }

        /// <summary>
        /// XmlSerializer pairs this flag with NewState: while it is false the NewState attribute is
        /// not written, and reading a NewState attribute sets it to true, so setting NewState
        /// without it loses the choice on serialization.
        /// </summary>
        [XmlIgnore]
        public bool NewStateSpecified { get; set; }

        [XmlAttribute]
        public long PackedSize { get; set; }

        [XmlAttribute]
        public long DeployedSize { get; set; }

        public VersionType Version { get; set; }

        /// <summary>
        /// Unlike ContainerProperties, these are wrapped: one &lt;Properties&gt; element holding a
        /// &lt;Property&gt; element for each.
        /// </summary>
        [XmlArrayItem("Property")]
        public PropertyType[] Properties { get; set; }
    }

    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    public class VersionType
    {
        [XmlAttribute]
        public int Major { get; set; }

        [XmlAttribute]
        public int Minor { get; set; }

        [XmlAttribute]
        public int Build { get; set; }

        [XmlAttribute]
        public int Revision { get; set; }
    }

    /// <summary>
    /// Absent: not there; Available: present in the library; Current: installed.
    /// The default is Absent, so a NewState that was never set reads as no choice.
    /// </summary>
    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    public enum PackageStateType
    {
        Absent,
        Available,
        Current
    }

    /// <summary>
    /// What the setup engine reports to the install callback
    /// </summary>
    [XmlType(Namespace = BOSerialiser.TypesNamespace)]
    [XmlRoot(Namespace = BOSerialiser.TypesNamespace, IsNullable = false)]
    public class Notification
    {
        [XmlAttribute]
        public string Message { get; set; }

        [XmlAttribute]
        public int Progress { get; set; }
    }
}
