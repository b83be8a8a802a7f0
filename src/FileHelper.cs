/*
 * Wraps the static System.IO.File calls for existence checks, deletion and text appending in an
 * instance that callers reach through the shared static Instance property.
 */
using System.IO;

namespace DriverTest.Common
{
    /// <summary>
    /// The program's file access.
    /// </summary>
    public class FileHelper
    {
        public static FileHelper Instance { get; } = new FileHelper();

        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public void Delete(string path)
        {
            File.Delete(path);
        }

        public void AppendAllText(string path, string contents)
        {
            File.AppendAllText(path, contents);
        }
    }
}
