// Stand-in for the robot driver's pipette calibration manager (DriverManager.pipette): the
// reference points and the tip-change positions, kept in memory.
using DriverLibrary;

namespace DriverManager.pipette
{
    public class PipetteManager
    {
        /// <summary>The reference point's X and Y, as typed.</summary>
        public static string RefPointXCoord { get; set; } = "0";
        public static string RefPointYCoord { get; set; } = "0";
        public static Point3D PressPlateRefPosition { get; set; } = new Point3D();

        public Point3D RefPosition { get; private set; }
        public Point3D TcUpPosition { get; set; } = new Point3D();
        public Point3D TcLowPosition { get; set; } = new Point3D();

        /// <summary>Takes the reference point.</summary>
        public void Init(Point3D refPosition, string refX, string refY)
        {
            RefPosition = refPosition;
        }

        /// <summary>Keeps the pipette settings; the simulated machine holds them in memory.</summary>
        public void SavePipetteConfig2()
        {
            PressPlateRefPosition = RefPosition;
        }

        /// <summary>Pauses the pipette; its simulated moves have already ended.</summary>
        public void Pause() { }
    }

    /// <summary>The tip positions of the arms, by arm number, and the measured real positions.</summary>
    public static class HorizonGlobalDict
    {
        public static System.Collections.Generic.Dictionary<int, Point3D> ListTips_Positions { get; } = new System.Collections.Generic.Dictionary<int, Point3D> { { 1, new Point3D() } };
        public static System.Collections.Generic.Dictionary<int, Point3D> DropTips_Positions { get; } = new System.Collections.Generic.Dictionary<int, Point3D> { { 1, new Point3D() } };
        public static Point3D XYZRealPosition { get; set; } = new Point3D();
        public static Point3D HHRealPosition { get; set; } = new Point3D();
    }

    /// <summary>The pipette log.</summary>
    public static class HCILogger
    {
        public static void Log(string text) => System.Diagnostics.Trace.WriteLine(text);
    }
}
