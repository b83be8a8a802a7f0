using System.IO;
using System.Text;

namespace DriverTest.DataOpClass
{
    /// <summary>
    /// Reads and writes the program's text files (UTF-8).
    /// </summary>
    public static class IOFile
    {
        public static bool IsExistsFile(string path)
        {
            return File.Exists(path);
        }

        public static string LoadFile(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>Writes the text, creating the folder when needed; returns the number of characters written.</summary>
        public static int SaveFile(string path, string text)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllText(path, text, Encoding.UTF8);
            return text.Length;
        }
    }
}
