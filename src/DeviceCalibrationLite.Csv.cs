using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace DriverTest.UIView
{
    /// <summary>
    /// Writes a list as a CSV file: a header of the public property names, then one line a row.
    /// </summary>
    public static class Serialize
    {
        public static void List2CSV<T>(List<T> list, string path)
        {
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var builder = new StringBuilder();
            builder.AppendLine(string.Join(",", properties.Select(p => p.Name)));
            foreach (T item in list)
            {
                builder.AppendLine(string.Join(",", properties.Select(p => Convert.ToString(p.GetValue(item), CultureInfo.InvariantCulture))));
            }
            File.WriteAllText(path, builder.ToString(), Encoding.UTF8);
        }
    }

    /// <summary>
    /// Reads an object from a CSV file: a header of property names and a line of their values.
    /// </summary>
    public static class Deserialize
    {
        public static T CSV2Class<T>(string path) where T : new()
        {
            string[] lines = File.ReadAllLines(path).Where(l => l.Trim().Length > 0).ToArray();
            string[] names = lines[0].Split(',');
            string[] values = lines[1].Split(',');
            T item = new T();
            for (int i = 0; i < names.Length && i < values.Length; i++)
            {
                PropertyInfo property = typeof(T).GetProperty(names[i].Trim());
                if (property != null)
                {
                    property.SetValue(item, Convert.ChangeType(values[i].Trim(), property.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            return item;
        }
    }

    public static class FolderHelper
    {
        /// <summary>Creates the folder when it is not there.</summary>
        public static void CheckFolder(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
