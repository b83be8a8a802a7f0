using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DriverTest.UIView
{
    /// <summary>The program's settings file, appsettings.json beside the program.</summary>
    public static class AppSettings
    {
        public static string FilePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json");

        /// <summary>Writes the lists under the section's entry, keeping the rest of the file.</summary>
        public static void WriteList(string section, string entry, Dictionary<string, List<string>> values)
        {
            JObject root = File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
            if (!(root[section] is JObject sectionObject))
            {
                sectionObject = new JObject();
                root[section] = sectionObject;
            }
            sectionObject[entry] = JObject.FromObject(values);
            File.WriteAllText(FilePath, root.ToString(Formatting.Indented));
        }
    }
}
