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
        /// The keys and values of the file's lines; lines without the separator are skipped, and
        /// a key met again keeps its last value.
        /// </summary>
        public static Dictionary<string, string> GetDict(string path, string separator)
        {
            var dict = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                int index = line.IndexOf(separator, StringComparison.Ordinal);
                if (index >= 0)
                {
                    dict[line.Substring(0, index)] = line.Substring(index + separator.Length);
                }
            }
            return dict;
        }
    }
}
