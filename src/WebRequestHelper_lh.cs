using System;
using System.Collections.Generic;
using System.IO;

namespace DriverTest.UIView
{
    /// <summary>
    /// Reads settings files whose lines hold "key" + separator + "value".
    /// </summary>
    public static class WebRequestHelper_lh
    {
        /// <summary>
        /// The keys and values of the file's lines. A line without the separator goes on the value
        /// of the line before it, after a line feed, so a value may hold a list of lines. A key met
        /// again keeps its last value.
        /// </summary>
        public static Dictionary<string, string> GetDict(string path, string separator)
        {
            var dict = new Dictionary<string, string>();
            string key = null;
            foreach (string line in File.ReadAllLines(path))
            {
                int index = line.IndexOf(separator, StringComparison.Ordinal);
                if (index >= 0)
                {
                    key = line.Substring(0, index);
                    dict[key] = line.Substring(index + separator.Length);
                }
                else if (key != null)
                {
                    dict[key] += "\n" + line;
                }
            }
            return dict;
        }
    }
}
