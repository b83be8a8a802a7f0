using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DriverTest.Tests
{
    public class SoftwareInformationTests
    {
        /// <summary>
        /// The T200 screen names its calibration file Calibration_{DeviceModel}.json from the
        /// shipped settings, so the simulated machine's model must be there.
        /// </summary>
        [Fact]
        public void ShippedSettingsNameTheSimulatedMachinesModel()
        {
            JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SoftwareInformation.json")));

            Assert.Equal("Simulate", (string)settings["DeviceModel"]);
        }
    }
}
