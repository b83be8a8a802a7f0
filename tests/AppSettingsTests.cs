using System.Collections.Generic;
using System.IO;
using DriverTest.UIView;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DriverTest.Tests
{
    public class AppSettingsTests
    {
        /// <summary>
        /// The storage page writes the two layers' box positions to their own sections of the
        /// settings file, one after the other; the second write keeps the first.
        /// </summary>
        [Fact]
        public void WritingOneSectionKeepsTheOthers()
        {
            File.Delete(AppSettings.FilePath);
            AppSettings.WriteList("StoreArea3", "Box", new Dictionary<string, List<string>> { { "right", new List<string> { "1", "2" } } });
            AppSettings.WriteList("StoreArea4", "Box", new Dictionary<string, List<string>> { { "left", new List<string> { "3", "4" } } });

            JObject root = JObject.Parse(File.ReadAllText(AppSettings.FilePath));
            Assert.Equal("2", (string)root["StoreArea3"]["Box"]["right"][1]);
            Assert.Equal("3", (string)root["StoreArea4"]["Box"]["left"][0]);
        }
    }
}
