/*
 * LoadIni parses the file into section dictionaries held in memory. The Get methods read only
 * those dictionaries and never the file again. The Set methods change the dictionaries and, with
 * saving on, rewrite the file from them. LoadIni also records the path that _Save writes to, so it
 * has to come before any Set that saves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// An ini file of "[Section]" headers and "key=value" lines, section and key names matched
    /// without regard to case. A key missing from the file gives the caller's default. With
    /// bSaveOnSet each SetString/SetInt writes the whole file back at once.
    /// </summary>
    public class XQIni
    {
        private Dictionary<string, Dictionary<string, string>> m_Sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        private string m_strFile = string.Empty;

        private bool m_bSaveOnSet = false;

        /// <summary>
        /// A missing file loads as empty, so every Get returns its default; it fails only when
        /// bMustExist is set.
        /// </summary>
        public bool LoadIni(string strFile, bool bSaveOnSet, bool bMustExist)
        {
            m_strFile = strFile;
            m_bSaveOnSet = bSaveOnSet;
            // A reload drops everything held before, including values set but never saved.
            m_Sections.Clear();
            if (!File.Exists(strFile))
                return !bMustExist;

            Dictionary<string, string> section = null;
            foreach (string raw in File.ReadAllLines(strFile, Encoding.UTF8))
            {
                string line = raw.Trim();
                // Lines are trimmed first, so an indented ';' or '#' line is a comment too. Text
                // after a value is kept, for example "a=1 ;x" gives "1 ;x".
                if (line.Length == 0 || line[0] == ';' || line[0] == '#')
                    continue;
                if (line[0] == '[' && line[line.Length - 1] == ']')
                {
                    // "[ Net ]" becomes section "Net". A header that appears twice merges into the
                    // same section, because _Section reuses an existing one.
                    section = _Section(line.Substring(1, line.Length - 2).Trim());
                    continue;
                }
                int index = line.IndexOf('=');
                // Lines before the first header, lines without '=', and lines starting with '='
                // are ignored.
                if (section != null && index > 0)
                {
                    // The split is at the first '=', so "url=a=b" gives key "url" and value "a=b".
                    // A key repeated later in the section overwrites the earlier value.
                    section[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                }
            }
            return true;
        }

        public string GetString(string strSection, string strKey, string strDefault)
        {
            Dictionary<string, string> section;
            string value;
            if (m_Sections.TryGetValue(strSection, out section) && section.TryGetValue(strKey, out value))
                return value;
            return strDefault;
        }

        public int GetInt(string strSection, string strKey, int nDefault)
        {
            int value;
            // A missing key gives null and a non-number like "12a" fails to parse; both return
            // nDefault.
            if (int.TryParse(GetString(strSection, strKey, null), out value))
                return value;
            return nDefault;
        }

        /// <summary>
        /// A missing key gives null; empty parts between separators are dropped.
        /// </summary>
        public List<string> GetStringList(string strSection, string strKey, char[] separator)
        {
            string value = GetString(strSection, strKey, null);
            if (value == null)
                return null;
            // With separator ',' the value "a,,b" gives ["a", "b"], and an empty value gives an
            // empty list rather than null.
            return new List<string>(value.Split(separator, StringSplitOptions.RemoveEmptyEntries));
        }

        public void SetString(string strSection, string strKey, string strValue)
        {
            // Creates the section if needed, and a null value is stored as an empty string.
            _Section(strSection)[strKey] = strValue ?? string.Empty;
            if (m_bSaveOnSet)
                _Save();
        }

        public void SetInt(string strSection, string strKey, int nValue)
        {
            SetString(strSection, strKey, nValue.ToString());
        }

        private Dictionary<string, string> _Section(string strSection)
        {
            Dictionary<string, string> section;
            if (!m_Sections.TryGetValue(strSection, out section))
            {
                section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                m_Sections.Add(strSection, section);
            }
            return section;
        }

        private void _Save()
        {
            StringBuilder sb = new StringBuilder();
            // Sections and keys are written in the order the dictionaries enumerate them.
            // Comments, blank lines and the original layout are never kept, so a save drops them.
            foreach (KeyValuePair<string, Dictionary<string, string>> section in m_Sections)
            {
                sb.Append('[').Append(section.Key).Append("]\n");
                foreach (KeyValuePair<string, string> pair in section.Value)
                {
                    sb.Append(pair.Key).Append('=').Append(pair.Value).Append('\n');
                }
            }
            // Replaces the whole file each time, so with saving on every single Set costs a full
            // rewrite.
            File.WriteAllText(m_strFile, sb.ToString());
        }
    }
}
