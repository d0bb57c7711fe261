using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;

namespace Privevex.Utility
{
    /// <summary>
    /// Key/value settings kept in an XML file. Each value is written with its type name, so an int,
    /// uint, bool, DateTime or string stored here is read back as the same type (a null uint? as
    /// null). The name given with the path also names the mutex that guards the file, so processes
    /// sharing the file read and write it in turn.
    /// </summary>
    public class SettingsCollection
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private string filePath;
        private string name;

        public SettingsCollection()
        {
        }

        public SettingsCollection(string path, string name)
        {
            Initilize(path, name);
        }

        /// <summary>
        /// Binds the collection to a file and reads it when it exists.
        /// </summary>
        public void Initilize(string path, string name)
        {
            this.filePath = path;
            this.name = name;
            values.Clear();
            if (!SaveFileExists())
                return;

            Locked(() =>
            {
                var doc = new XmlDocument { XmlResolver = null };
                using (var stream = File.OpenRead(filePath))
                {
                    doc.Load(stream);
                }
                foreach (XmlElement e in doc.DocumentElement.SelectNodes("Setting"))
                {
                    values[e.GetAttribute("Key")] = FromText(e.GetAttribute("Type"), e.InnerText);
                }
            });
        }

        public bool SaveFileExists()
        {
            return File.Exists(filePath);
        }

        public bool ContainsKey(string key)
        {
            return values.ContainsKey(key);
        }

        public bool KeyExists(string key)
        {
            return values.ContainsKey(key);
        }

        /// <summary>
        /// True when the key is stored with a value equal to val.
        /// </summary>
        public bool KeyValueExists(string key, object val)
        {
            object stored;
            return values.TryGetValue(key, out stored) && Equals(stored, val);
        }

        /// <summary>
        /// A missing key reads as null.
        /// </summary>
        public object this[string key]
        {
            get
            {
                object stored;
                values.TryGetValue(key, out stored);
                return stored;
            }
            set { values[key] = value; }
        }

        public void Remove(string key)
        {
            values.Remove(key);
        }

        /// <summary>
        /// Writes every value to the file, creating its folder when missing.
        /// </summary>
        public void Save()
        {
            Locked(() =>
            {
                var doc = new XmlDocument();
                var root = doc.CreateElement("Settings");
                root.SetAttribute("Name", name ?? "");
                doc.AppendChild(root);
                foreach (var pair in values)
                {
                    var e = doc.CreateElement("Setting");
                    e.SetAttribute("Key", pair.Key);
                    e.SetAttribute("Type", pair.Value == null ? "" : pair.Value.GetType().FullName);
                    e.InnerText = ToText(pair.Value);
                    root.AppendChild(e);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                // Written beside the file and then put in its place, so a reader never meets half a file.
                var newFile = filePath + ".new";
                using (var stream = File.Create(newFile))
                {
                    doc.Save(stream);
                }
                if (File.Exists(filePath))
                    File.Replace(newFile, filePath, null);
                else
                    File.Move(newFile, filePath);
            });
        }

        public void SaveXML()
        {
            Save();
        }

        private void Locked(Action action)
        {
            using (var mutex = new Mutex(false, string.IsNullOrEmpty(name) ? null : name))
            {
                try
                {
                    mutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                    // The previous owner died; the file is ours now.
                }
                try
                {
                    action();
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
        }

        private static string ToText(object value)
        {
            if (value == null)
                return "";
            if (value is DateTime)
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object FromText(string typeName, string text)
        {
            if (typeName == "")
                return null;
            var type = Type.GetType(typeName, true);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
