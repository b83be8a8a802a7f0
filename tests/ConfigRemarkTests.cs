using System.IO;
using DriverTest.UIView;
using Xunit;

namespace DriverTest.Tests
{
    public class ConfigRemarkTests
    {
        [Fact]
        public void GetDictReadsTheQCodeListBackAsTheNozzleRecordWritesIt()
        {
            // The nozzle record writes "key<==>value" lines; the QCode value is a list of codes,
            // one a line, each ended by CRLF.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "QmNo<==>A1-A1\r\nPosX<==>12.5\r\nQCode<==>A1\r\nB2\r\n\r\n");

            var dict = WebRequestHelper_lh.GetDict(path, "<==>");
            File.Delete(path);

            Assert.Equal("A1-A1", dict["QmNo"]);
            Assert.Equal("12.5", dict["PosX"]);
            Assert.Equal(new[] { "A1", "B2" }, dict["QCode"].Replace("\r", "").Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
