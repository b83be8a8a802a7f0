// Stand-in for the robot driver's calibration data (DriverLib.Engine.Calibration): reads the
// lattice information file, a JSON object of named ultrasonic layouts. A missing file gives null.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace DriverLib.Engine.Calibration
{
    public static class CalibrationData
    {
        public static Dictionary<string, UltrasonicMParam> LoadLatticeInfo(string path)
        {
            return File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, UltrasonicMParam>>(File.ReadAllText(path)) : null;
        }
    }
}
