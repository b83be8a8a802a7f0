using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DriverTest.DataOpClass;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using Xunit;

namespace DriverTest.Tests
{
    public class ElisaPositionFileTests
    {
        [Fact]
        public void TheShippedPositionsSaveAndReadBackWithOnePointSetForEachPlate()
        {
            // The Elisa screen finds the selected plate's points by PositionId (plates 1 to 6),
            // so each position must stand once in the file, also after the screen saves it.
            string shipped = Path.Combine(AppContext.BaseDirectory, "PATH_PREFIXSimulatePATH_SUFFIX");
            var positions = JsonConvert.DeserializeObject<List<PositionCoord>>(IOFile.LoadFile(shipped));
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "positions.json");

            IOFile.SaveFile(path, JsonConvert.SerializeObject(positions, Formatting.Indented));
            var saved = JsonConvert.DeserializeObject<List<PositionCoord>>(IOFile.LoadFile(path));
            Directory.Delete(Path.GetDirectoryName(path), true);

            Assert.All(Enumerable.Range(1, 6), id => Assert.Single(saved, c => c.PositionId == id));
            Assert.Equal(109f, saved.Single(c => c.PositionId == 2).Points["Touch-UpPos"].X);
        }
    }
}
