// Stand-in for the maker's CalabashIni library (not served by any registry): an INI file of
// "[section]" and "key=value" lines in the encoding each call names. The folder is made on the
// first write.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CalabashIni
{
    public class IniFile
    {
        private string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        public bool ReadBool(string section, string key, bool defaultValue, string encoding)
        {
            bool value;
            return bool.TryParse(ReadString(section, key, null, encoding), out value) ? value : defaultValue;
        }

        public int ReadInteger(string section, string key, int defaultValue, string encoding)
        {
            int value;
            return int.TryParse(ReadString(section, key, null, encoding), out value) ? value : defaultValue;
        }

        public void WriteBool(string section, string key, bool value, string encoding)
        {
            WriteString(section, key, value.ToString(), encoding);
        }

        public void WriteInteger(string section, string key, int value, string encoding)
        {
            WriteString(section, key, value.ToString(), encoding);
        }

        public string ReadString(string section, string key, string defaultValue, string encoding)
        {
            List<string> lines = ReadLines(encoding);
            int index = Find(lines, section, key);
            return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1);
        }

        public void WriteString(string section, string key, string value, string encoding)
        {
            WriteStrings(section, new[] { new KeyValuePair<string, string>(key, value) }, encoding);
        }

        /// <summary>
        /// Writes several entries of one section, reading and writing the file once.
        /// </summary>
        public void WriteStrings(string section, IEnumerable<KeyValuePair<string, string>> entries, string encoding)
        {
            List<string> lines = ReadLines(encoding);
            foreach (KeyValuePair<string, string> entry in entries)
            {
                int index = Find(lines, section, entry.Key);
                if (index >= 0)
                {
                    lines[index] = entry.Key + "=" + entry.Value;
                    continue;
                }
                int start = lines.IndexOf("[" + section + "]");
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                }
                int end = start + 1;
                while (end < lines.Count && !lines[end].StartsWith("["))
                {
                    end++;
                }
                lines.Insert(end, entry.Key + "=" + entry.Value);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines.ToArray(), Encoding.GetEncoding(encoding));
        }

        private List<string> ReadLines(string encoding)
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.GetEncoding(encoding))) : new List<string>();
        }

        /// <summary>
        /// The index of the key's line within the section, or -1.
        /// </summary>
        private static int Find(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    inSection = line == "[" + section + "]";
                }
                else if (inSection && line.StartsWith(key + "="))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
