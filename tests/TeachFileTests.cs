using System.Collections.Generic;
using DriverLibrary;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using Xunit;

namespace DriverTest.Tests
{
    public class TeachFileTests
    {
        /// <summary>
        /// The T400 screen keeps its taught plate points in an indented JSON teach file and finds a
        /// plate's record again by its description and list index.
        /// </summary>
        [Fact]
        public void APlateRecordReadBackFromTheTeachFileKeepsItsKeysAndPoints()
        {
            var plate = new PositionCoord { Describle = "Inplate", index = 2 };
            plate.SetTipNumber(1);
            plate.SetPositionName("Pos1");
            plate.Points.Add("P0TCBPush", new Point3D(1.5f, 2.5f, 3.5f, 4.5f));

            string text = JsonConvert.SerializeObject(new List<PositionCoord> { plate }, Formatting.Indented);
            PositionCoord read = JsonConvert.DeserializeObject<List<PositionCoord>>(text)[0];

            Assert.Equal("Inplate", read.Describle);
            Assert.Equal(2, read.index);
            Assert.Equal(1, read.GetTipNumber());
            Assert.Equal("Pos1", read.GetPositionName());
            Assert.Equal(3.5f, read.Points["P0TCBPush"].Z);
        }
    }
}
