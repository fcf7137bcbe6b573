// Stand-in for the host engine's API, written from the callers in src/: only the members they call.
using System;
using System.IO;

namespace NationalInstruments.TestStand.Interop.API
{
    /// <summary>
    /// Reads resource strings from the *.ini files beside the running program. A file holds
    /// sections such as "[PL_PLUGIN]" followed by lines such as "KEY = text".
    /// </summary>
    public class Engine
    {
        /// <summary>
        /// Returns the text of the key in the named section, or the default string with found set
        /// to false when no file holds it. Section and key are compared ignoring case.
        /// </summary>
        public string GetResourceString(string category, string symbol, string defaultString, out object found)
        {
            foreach (string path in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.ini"))
            {
                string section = null;
                foreach (string fileLine in File.ReadAllLines(path))
                {
                    string line = fileLine.Trim();
                    int equalsIndex = line.IndexOf('=');
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        section = line.Substring(1, line.Length - 2).Trim();
                    }
                    else if (equalsIndex > 0 && string.Equals(section, category, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(line.Substring(0, equalsIndex).TrimEnd(), symbol, StringComparison.OrdinalIgnoreCase))
                    {
                        found = true;
                        return line.Substring(equalsIndex + 1).Trim();
                    }
                }
            }

            found = false;
            return defaultString;
        }
    }
}
