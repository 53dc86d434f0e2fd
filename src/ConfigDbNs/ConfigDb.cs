using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ConfigDbNs
{
    /// <summary>
    /// The program's settings store in one file: a value is found by its key, a name and a value
    /// name, and is a string or a string array.
    /// </summary>
    internal class ConfigDb
    {
        private readonly string _fileName;
        private readonly XElement _root;

        internal ConfigDb(string fileName)
        {
            _fileName = fileName;
            _root = File.Exists(fileName) ? XElement.Load(fileName) : new XElement("ConfigDb");
        }

        /// <summary>
        /// The string or string array stored, or null when there is none.
        /// </summary>
        internal object GetValue(ConfigDbKey key, string name, string valueName)
        {
            XElement value = Find(key, name, valueName);
            if (value == null)
            {
                return null;
            }
            string[] items = value.Elements("Item").Select(i => i.Value).ToArray();
            return (string)value.Attribute("Type") == ConfigDbDataType.String.ToString() ? (object)items[0] : items;
        }

        /// <summary>
        /// Stores a string or a string array; null removes the value.
        /// </summary>
        internal void SetValue(ConfigDbKey key, string name, string valueName, object value)
        {
            XElement old = Find(key, name, valueName);
            if (old != null)
            {
                old.Remove();
            }
            if (value != null)
            {
                string[] items = value as string[] ?? new[] { (string)value };
                _root.Add(new XElement("Value",
                    new XAttribute("Key", key),
                    new XAttribute("Name", name),
                    new XAttribute("ValueName", valueName),
                    new XAttribute("Type", value is string[] ? ConfigDbDataType.StringArray : ConfigDbDataType.String),
                    items.Select(i => new XElement("Item", i))));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_fileName));
            _root.Save(_fileName);
        }

        private XElement Find(ConfigDbKey key, string name, string valueName)
        {
            return _root.Elements("Value").FirstOrDefault(v =>
                (string)v.Attribute("Key") == key.ToString()
                && (string)v.Attribute("Name") == name
                && (string)v.Attribute("ValueName") == valueName);
        }
    }
}
