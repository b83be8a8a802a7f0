// Stand-ins for the robot driver's engine services (DriverLib.Engine): language lookups (hidden
// text: each returns "Message " + its id), the sample loader, the device's own calibration, the
// gripper settings file and the liquid-level test.
using System.IO;
using System.Xml.Serialization;

namespace DriverLib.Engine
{
    public enum LanguageEnum
    {
        System,
    }

    public static class CommonData
    {
        public static string GetLanguageValue(LanguageEnum language, int id)
        {
            return "Message " + id;
        }
    }

    public static class LanguageConverter
    {
        public static string Convert(int id)
        {
            return "Message " + id;
        }
    }

    public static class MultiLanguage
    {
        public static string Get(string key)
        {
            return "Message " + key;
        }
    }

    /// <summary>The sample loader: finds the gripper position and moves samples.</summary>
    public class EngineClass
    {
        public static EngineClass instance = new EngineClass();

        public SampleLoader qcsClass { get; } = new SampleLoader();

        public bool findGripperDest(float position) => true;

        public object getBigSample() => new object();

        public bool graspAction() => true;

        public class SampleLoader
        {
            public bool loadSampleToFetchPos(object sample) => true;

            public bool unloadSampleToFetchPos(object sample) => true;
        }
    }

    public enum DError
    {
        E_SUCCESS,
        E_FAILED,
    }

    /// <summary>The device's own calibration commands and its tip layout.</summary>
    public class CalibrationDevice
    {
        public static CalibrationDevice Instance { get; } = new CalibrationDevice();

        public DeviceInfo mDevInfoEngine { get; } = new DeviceInfo();

        public DError Calibration(LoadTipsMParamWH param) => DError.E_SUCCESS;

        public DError Calibration(UnloadTipsMParamWH param) => DError.E_SUCCESS;

        public DError Calibration(ChoiceMParamWH param) => DError.E_SUCCESS;

        public DError Calibration(UltrasonicMParam param) => DError.E_SUCCESS;

        public class DeviceInfo
        {
            public Layout TipLayout { get; } = new Layout();
            public double PulseXCountPerMM { get; set; } = 100;
            public double PulseYCountPerMM { get; set; } = 100;
        }

        public class Layout
        {
            public Distance SpotsXCountAndDist { get; } = new Distance();
        }

        public class Distance
        {
            /// <summary>Tip pitch in pulses (9 mm at 100 pulses per mm).</summary>
            public double Dis { get; set; } = 900;
        }
    }

    /// <summary>Gripper drop position settings of the auto-reset file.</summary>
    public class Bar_THWZ
    {
    }

    public class Driver
    {
        /// <summary>The robot-arm settings file (XML), read and written whole.</summary>
        public class 機械手設置
        {
            public Bar_THWZ Bar_THWZ { get; set; } = new Bar_THWZ();

            public static 機械手設置 LoadXML(string path)
            {
                if (!File.Exists(path))
                {
                    return new 機械手設置();
                }

                using (var stream = File.OpenRead(path))
                {
                    return (機械手設置)new XmlSerializer(typeof(機械手設置)).Deserialize(stream);
                }
            }

            /// <summary>Writes the settings; returns the path written.</summary>
            public string SaveXML(string path)
            {
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                using (var stream = File.Create(path))
                {
                    new XmlSerializer(typeof(機械手設置)).Serialize(stream, this);
                }

                return path;
            }
        }
    }

    /// <summary>The liquid-level (tip descent) test.</summary>
    public class DownLiquidT
    {
        public HighTest HxcdmInstance { get; } = new HighTest();

        public void ReWuInit400(string name, float height, int channel, ETestClassify classify, object a, object b, object c, bool d, object e, bool f, bool g, char side)
        {
        }

        public void LowTidaight400()
        {
        }

        public class HighTest
        {
            public HxResult Result { get; private set; } = new HxResult();

            public void BeginHighTest()
            {
                Result = HxResult.Passed();
            }
        }
    }
}
