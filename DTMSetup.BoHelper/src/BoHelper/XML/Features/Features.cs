/*
 * Typed wrappers around BOSerialiser for FeatureList and Notification documents. Each returns null
 * or an empty string when the XML cannot be read or written. The extra catch blocks also absorb
 * anything thrown outside BOSerialiser's own try, such as a null argument to Serialize.
 */
using System.Xml.Serialization;

namespace DTMSetup.BoHelper.XML.Features
{
    public class FeatureListSerializer
    {
        public static FeatureList Deserialize(string xmlFeatures)
        {
            FeatureList result = null;
            try
            {
                result = BOSerialiser.DeserialiseObject<FeatureList>(xmlFeatures);
            }
            catch { }

            return result;
        }

        public static string Serialize(FeatureList featureList)
        {
            string result = string.Empty;
            try
            {
                // featureList is the receiver of the extension method, so a null list throws
                // inside this try and ends as an empty string.
                result = featureList.SerialiseObject<FeatureList>();
            }
            catch { }

            return result;
        }
    }

    public class NotificationSerializer
    {
        public static Notification Deserialize(string xmlNotification)
        {
            Notification result = null;

            try
            {
                result = BOSerialiser.DeserialiseObject<Notification>(xmlNotification);
            }
            catch { }

            return result;
        }

        public static string Serialize(Notification notification)
        {
            string result = string.Empty;
            try
            {
                result = notification.SerialiseObject<Notification>();
            }
            catch { }

            return result;
        }
    }
}
