using System.IO;
using DriverTest.UIView;
using Xunit;

namespace DriverTest.Tests
{
    public class LoadDeviceCalibrationT200Tests
    {
        [Fact]
        public void TipParameterFileGivesItsListAndAMissingFileGivesNull()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(path, "[{\"xAxisVal\": 12.5, \"zAxisVal\": [30, 26.5]}, {}, {}, {}]");
            try
            {
                var loads = LoadDeviceCalibrationT200.LoadTipsParams(path);

                Assert.Equal(4, loads.Count);
                Assert.Equal(12.5f, loads[0].xAxisVal);
                Assert.Equal(new[] { 30f, 26.5f }, loads[0].zAxisVal);
            }
            finally
            {
                File.Delete(path);
            }
            Assert.Null(LoadDeviceCalibrationT200.LoadUnloadTipsParams(path));
        }
    }
}
