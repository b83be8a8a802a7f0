using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using Xunit;

namespace DriverTest.Tests
{
    public class TeachConfigTests
    {
        /// <summary>
        /// The X9 screen's teach jobs look a plate up by PlateNo, Plate or "pickN", and plate type
        /// "Plate51" once; the teach file that ships holds each of them with the points they read.
        /// </summary>
        [Fact]
        public void ShippedTeachFileHoldsEveryPlateTheTeachJobsLookUp()
        {
            string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "TeachConfig_1.json"));
            List<PositionCoord> plates = JsonConvert.DeserializeObject<List<PositionCoord>>(json);

            for (int n = 1; n <= 6; n++)
            {
                Assert.Contains("收回Arm1_Arm2移动至目标位置2", plates.Single(p => p.PlateNo == n).Points.Keys);
                Assert.Contains("SitePointA", plates.Single(p => p.Plate == n).Points.Keys);
                Assert.Contains("预夹持点", plates.Single(p => p.Name == "pick" + n).Points.Keys);
            }
            Assert.Contains("起点", plates.Single(p => p.PlateType == "Plate51").Points.Keys);
        }
    }
}
