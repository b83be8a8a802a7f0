/*
 * Writes a single Corner to a temporary file with List2CSV, reads it back with CSV2Class, and
 * checks that both the float and the int field come back unchanged.
 */
using System.Collections.Generic;
using System.IO;
using DriverTest.UIView;
using Xunit;

namespace DriverTest.Tests
{
    public class CalibrationCsvTests
    {
        /// <summary>
        /// The lowercase and underscored property names are kept as they are, since they are the
        /// names the round trip goes through.
        /// </summary>
        public class Corner
        {
            public float axis_x1 { get; set; }
            public int channel { get; set; }
        }

        [Fact]
        public void AWrittenRowReadsBackByItsHeader()
        {
            string path = Path.GetTempFileName();
            Serialize.List2CSV(new List<Corner> { new Corner { axis_x1 = 12.5f, channel = 3 } }, path);

            Corner corner = Deserialize.CSV2Class<Corner>(path);

            Assert.Equal(12.5f, corner.axis_x1);
            Assert.Equal(3, corner.channel);
            // This runs only when both assertions pass, because a failed Assert throws before
            // reaching it.
            File.Delete(path);
        }
    }
}
