using System.IO;
using DriverTest.UIView;
using Xunit;

namespace DriverTest.Tests
{
    public class CalibrationDataTests
    {
        [Fact]
        public void SavedVerificationInfoIsLoadedAndAMissingFileIsNot()
        {
            string path = Path.GetTempFileName();
            DataAccess.FilePath = path;
            File.WriteAllText(path, "{\"verificationInfo\":{\"ListPlateResult\":[{\"Index\":3}],\"ResearchReport\":\"report\"}}");

            Assert.True(DataAccess.LoadCalibrationData());
            Assert.Equal(3, DataAccess.calibrationInfo.verificationInfo.ListPlateResult[0].Index);
            Assert.Equal("report", DataAccess.calibrationInfo.verificationInfo.ResearchReport);

            File.Delete(path);
            Assert.False(DataAccess.LoadCalibrationData());
        }
    }
}
