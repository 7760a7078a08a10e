using System;
using System.IO;
using System.Xml;

namespace CMT.Utility
{
    /// <summary>
    /// The web settings, kept as one element per field in data\config\webconfig.xml.
    /// </summary>
    public static class WebConfig
    {
        public const string IDCLANGUAGE = "IDCLANGUAGE";
        public const string IDCAGENT = "IDCAGENT";
        public const string IDCPORT = "IDCPORT";

        private static readonly string CONFIGXML = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "data", "config", "webconfig.xml");

        private static XmlDocument configXml;

        public static void Start()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(CONFIGXML);
            configXml = doc;
        }

        public static string GetFieldValue(string field)
        {
            return configXml.DocumentElement[field].InnerText;
        }

        /// <summary>
        /// Stores the value and saves the file. On failure the message holds the reason.
        /// </summary>
        public static bool Update(string field, string value, string language, ref string message)
        {
            try
            {
                configXml.DocumentElement[field].InnerText = value;
                configXml.Save(CONFIGXML);
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }
    }
}
