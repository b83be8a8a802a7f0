using System.Collections.Generic;
using DriverLibrary;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using Xunit;

namespace DriverTest.Tests
{
    public class MrnaTaughtPositionTests
    {
        [Fact]
        public void AnEditedPointIsSavedRoundedAndReadsBackUnderItsPlateAndKey()
        {
            // The mRNA screen's Edit writes each typed value rounded to 3 decimals through the
            // lower-case spellings of the point, then saves the list as JSON.
            var coord = new PositionCoord { Name = "Tip盒_1", AreaName = "A" };
            coord.Points.Add("Pos1", new Point3D(0f, 0f, 0f, 0f));
            Point3D p = coord.Points["Pos1"];
            p.x = (float)Calculate.ConvertAndRoundUp(12.3456, 3);
            p.offsetz = (float)Calculate.ConvertAndRoundUp(-0.0005, 3);

            string json = JsonConvert.SerializeObject(new List<PositionCoord> { coord }, Formatting.Indented);
            PositionCoord read = JsonConvert.DeserializeObject<List<PositionCoord>>(json)[0];

            Assert.Equal("A", read.AreaName);
            Assert.Equal(12.346f, read.Points["Pos1"].X);
            Assert.Equal(-0.001f, read.Points["Pos1"].OffsetZ);
        }
    }
}
