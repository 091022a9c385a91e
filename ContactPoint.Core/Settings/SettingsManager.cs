/*
 * Holds named sections and saves them together in one XML file: sections are read in the
 * constructor and the whole file is written by Save. A section is created on its first request and
 * reused after that, so every caller asking for one name shares its values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ContactPoint.Core.Settings
{
    /// <summary>
    /// All settings in one XML file, read when created and written by Save.
    /// </summary>
    public class SettingsManager
    {
        private readonly string _fileName;
        private readonly Dictionary<string, SettingsManagerSection> _sections = new Dictionary<string, SettingsManagerSection>();

        public SettingsManager(string fileName)
        {
            _fileName = fileName;
            if (File.Exists(_fileName))
            {
                foreach (XElement section in XDocument.Load(_fileName).Root.Elements("section"))
                {
                    // A section element without a name attribute gives a null name, which the
                    // dictionary rejects with an exception.
                    GetSection((string)section.Attribute("name")).Load(section);
                }
            }
        }

        public SettingsManagerSection GetSection(string name)
        {
            lock (_sections)
            {
                if (!_sections.ContainsKey(name))
                {
                    _sections.Add(name, new SettingsManagerSection(name));
                }
                return _sections[name];
            }
        }

        public void Save()
        {
            lock (_sections)
            {
                // Writes every section held, including ones that were only requested and left
                // empty, and replaces the whole file.
                new XDocument(new XElement("settings", _sections.Values.Select(x => x.ToXml()))).Save(_fileName);
            }
        }
    }
}
