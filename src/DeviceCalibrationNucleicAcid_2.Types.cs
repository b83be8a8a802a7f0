using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>The four calibration points of a plate.</summary>
    public enum CalibrationPostion
    {
        CalibrationStart,
        CalibrationMiddle,
        CalibrationMiddle2,
        CalibrationEnd,
    }

    /// <summary>The mode the device runs in; the debugging tool runs it by hand.</summary>
    public static class GlobalConfig
    {
        public enum emDevice_StatusMode
        {
            手动,
            自动,
        }

        public static emDevice_StatusMode DeviceModeStatus { get; set; } = emDevice_StatusMode.手动;
    }

    /// <summary>Which device the calibration screens serve.</summary>
    public class CalibrationGlobalsMaintain
    {
        public static CalibrationGlobalsMaintain Instance { get; } = new CalibrationGlobalsMaintain();

        /// <summary>The nucleic-acid screen 2 serves a NucleicAcid2 device.</summary>
        public bool IsNucleicAcid2DeviceType { get; set; } = true;
    }

    /// <summary>The state of teaching shown on the screens: the two teaching areas and the big hole.</summary>
    public class DataModelView
    {
        public static DataModelView Instance { get; } = new DataModelView();

        /// <summary>The right teaching area.</summary>
        public TeachingAreaModel TeachingAreaR { get; } = new TeachingAreaModel();

        /// <summary>The left teaching area.</summary>
        public TeachingAreaModel TeachingArea { get; } = new TeachingAreaModel();

        public BigHoleModel BigHoleR { get; } = new BigHoleModel();
    }

    /// <summary>A teaching area: whether it is taught, and its name and points.</summary>
    public class TeachingAreaModel
    {
        public bool bIsTeachCompleted { get; set; }
        public TeachingPointModel Name { get; } = new TeachingPointModel();
        public TeachingPointModel TeachingPointDataR { get; } = new TeachingPointModel();
        public TeachingPointModel TeachingPointDataR2 { get; } = new TeachingPointModel();
        public TeachingPointModel TeachingPointData { get; } = new TeachingPointModel();
        public TeachingPointModel TeachingPointData2 { get; } = new TeachingPointModel();
    }

    public class TeachingPointModel
    {
        public bool bIsTeachCompleted { get; set; }
        public int Arm { get; set; }
    }

    public class BigHoleModel
    {
        public Point3D MiddleCoord { get; } = new Point3D(0f, 0f, 0f, 0f);
    }
}
