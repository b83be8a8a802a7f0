using System.Collections.Generic;
using DriverLibrary;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using Xunit;

namespace DriverTest.Tests
{
    public class PositionCoordFileTests
    {
        [Fact]
        public void AnOffsetSavedAsOffsetXReadsBackAsXOffset()
        {
            // The NucleicAcid_1 screen saves a point's offsets as OffsetX..OffsetR, writes the
            // coordinates as indented JSON, and shows them again from XOffset..ROffset.
            var coord = new PositionCoord { Name = "Name1", Bin = 0, ItemGuid = "Normal" };
            coord.Points.Add("P1", new Point3D(1f, 2f, 3f, 0f) { OffsetX = 1.5f, OffsetR = -2f });

            string json = JsonConvert.SerializeObject(new List<PositionCoord> { coord }, Formatting.Indented);
            PositionCoord read = JsonConvert.DeserializeObject<List<PositionCoord>>(json)[0];

            Assert.Equal(1.5f, read.Points["P1"].XOffset);
            Assert.Equal(-2f, read.Points["P1"].ROffset);
            Assert.Equal(3f, read.Points["P1"].Z);
            Assert.Equal("Normal", read.ItemGuid);
        }
    }
}
