/*
 * Reads SetupStatus XML through BOSerialiser, returning null for empty or unreadable text instead
 * of throwing.
 */
using System.Xml.Serialization;

namespace DTMSetup.BoHelper.XML.Status
{
    public class SetupStatusSerializer
    {
        public static SetupStatus Deserialize(string xmlStatus)
        {
            SetupStatus result = null;
            try
            {
                result = BOSerialiser.DeserialiseObject<SetupStatus>(xmlStatus);
            }
            catch { }

            return result;
        }
    }
}
