// Replacement for the maker's resource library Motorola.CommonTool.ResourceManager, which cannot be
// had here. It reads each language's strings from data\language\LANGUAGE.xml beside the config.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Motorola.CommonTool.ResourceManager
{
    public interface IResourceService
    {
        string GetString(string key, string language);
    }

    public static class ResourceServiceSingleton
    {
        private static readonly IResourceService instance = new XmlResourceService();

        public static IResourceService LanguageResource()
        {
            return instance;
        }
    }

    internal class XmlResourceService : IResourceService
    {
        private readonly Dictionary<string, Dictionary<string, string>> languages = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// A key that the language's file lacks comes back as itself.
        /// </summary>
        public string GetString(string key, string language)
        {
            Dictionary<string, string> strings;
            if (!languages.TryGetValue(language, out strings))
            {
                strings = new Dictionary<string, string>();
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "data", "language", language + ".xml"));
                foreach (XmlElement node in doc.SelectNodes("/language/string"))
                {
                    strings[node.GetAttribute("key")] = node.InnerText;
                }
                languages[language] = strings;
            }

            string value;
            return strings.TryGetValue(key, out value) ? value : key;
        }
    }
}
