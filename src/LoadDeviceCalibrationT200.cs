using System.Collections.Generic;
using System.IO;
using DriverLib.Engine;
using Newtonsoft.Json;

namespace DriverTest.UIView
{
    /// <summary>
    /// Reads the T200's tip parameter files (config\Device\US801-Y-...\): each holds a JSON list of
    /// parameter sets. A missing file gives null.
    /// </summary>
    public static class LoadDeviceCalibrationT200
    {
        public static List<ChoiceMParamWH> LoadChoiceParams(string path)
        {
            return Load<ChoiceMParamWH>(path);
        }

        public static List<LoadTipsMParamWH> LoadTipsParams(string path)
        {
            return Load<LoadTipsMParamWH>(path);
        }

        public static List<UnloadTipsMParamWH> LoadUnloadTipsParams(string path)
        {
            return Load<UnloadTipsMParamWH>(path);
        }

        private static List<T> Load<T>(string path)
        {
            return File.Exists(path) ? JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(path)) : null;
        }
    }
}
