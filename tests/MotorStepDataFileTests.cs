using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using Xunit;

namespace DriverTest.Tests
{
    public class MotorStepDataFileTests
    {
        /// <summary>
        /// The Lite200 screen reads its coordinate file (JSON, under the model type's name) whole: it
        /// is complete at 3 x 2 slots named by their row; each arm's areas are the entries holding a
        /// point under the arm's id; the teach boxes show an entry by its unique site id and its four
        /// points, and teaching writes the Center, Left, Up and Down points.
        /// </summary>
        [Fact]
        public void ShippedCoordinateFileHoldsWhatTheTeachJobsRead()
        {
            string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "MotorStepDataFile", "Simulate.xml"));
            List<PositionCoord> coords = JsonConvert.DeserializeObject<List<PositionCoord>>(json);

            Assert.Equal(3 * 2, coords.Count);
            for (int x = 1; x <= 3; x++)
                for (int y = 1; y <= 2; y++)
                    Assert.Single(coords, c => c.PositX == x && c.Name == "Message 1662" + y);
            Assert.Equal(coords.Count, coords.Select(c => c.IdSite).Distinct().Count());
            Assert.All(new[] { ("Grab/Tip", "1"), ("Hand", "2") }, arm =>
                Assert.Equal(coords.Where(c => c.Arm == arm.Item1), coords.Where(c => c.Points.ContainsKey(arm.Item2))));
            foreach (PositionCoord coord in coords)
            {
                Assert.Equal(coord.Area, coord.TipsParams);
                foreach (string key in new[] { "Message 1678", "Message 1684", "Message 1690", "Message 1696", "Center", "Left", "Up", "Down" })
                    Assert.Contains(key, coord.Points.Keys);
            }
        }
    }
}
