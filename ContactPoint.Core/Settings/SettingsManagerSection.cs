/*
 * Stores one section's settings as name-to-text pairs, converting values with the invariant
 * culture on the way in and out, and writes itself out as a section element with value children.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using ContactPoint.Common;

namespace ContactPoint.Core.Settings
{
    public class SettingsManagerSection : ISettingsManagerSection
    {
        private readonly string _name;
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public SettingsManagerSection(string name)
        {
            _name = name;
        }

        public T GetValueOrDefault<T>(string name, T defaultValue)
        {
            lock (_values)
            {
                string value;
                // For example, SetValue("Width", 812.5) stores "812.5", and
                // GetValueOrDefault("Width", 0.0) converts it back to 812.5. Stored text that
                // cannot convert to T throws instead of returning the default.
                return _values.TryGetValue(name, out value)
                           ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture)
                           : defaultValue;
            }
        }

        public void SetValue<T>(string name, T value)
        {
            lock (_values)
            {
                _values[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        internal void Load(XElement section)
        {
            foreach (XElement value in section.Elements("value"))
            {
                // Values arrive as text, so SetValue<string> stores them unchanged.
                SetValue((string)value.Attribute("name"), value.Value);
            }
        }

        internal XElement ToXml()
        {
            lock (_values)
            {
                return new XElement("section", new XAttribute("name", _name),
                                    _values.Select(x => new XElement("value", new XAttribute("name", x.Key), x.Value)));
            }
        }
    }
}
