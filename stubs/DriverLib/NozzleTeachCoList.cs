// Stand-in for the robot driver's nozzle teaching (DriverLib.NozzleTeachCoList): the coordinate of
// a channel in a tip tray from the tray's reference point and pitch; the tray type check; and the
// driver's operation log (LogInfo, to the trace output).
using System.Diagnostics;
using DriverLibrary;
using HY.Pipelines.Logging;

namespace DriverLib
{
    public class StructBaseParam
    {
        public double iBaseHeight { get; set; }
        public double iBaseColWidth { get; set; }
        public double iBaseRowWidth { get; set; }
        public double iColPitch { get; set; }
        public double iRowPitch { get; set; }
        public int iColNum { get; set; }
        public int iRowNum { get; set; }
    }

    public class ChannelInTrayDataModel
    {
        public int tipTrayId { get; set; }
        public int ChannelId { get; set; }
        public Point3D refPoint { get; set; } = new Point3D();
        public StructBaseParam sBaseParam { get; set; }
    }

    public class NozzleTeachCoList
    {
        public double[] NewCo { get; } = new double[3];

        /// <summary>The channel's coordinate: the reference point, moved by the column pitch for each channel after the first.</summary>
        public static NozzleTeachCoList getNozzleCo(ChannelInTrayDataModel channel)
        {
            NozzleTeachCoList list = new NozzleTeachCoList();
            double pitch = channel.sBaseParam?.iColPitch ?? 9d;
            list.NewCo[0] = channel.refPoint.X + pitch * (channel.ChannelId - 1);
            list.NewCo[1] = channel.refPoint.Y;
            list.NewCo[2] = channel.refPoint.Z + (channel.sBaseParam?.iBaseHeight ?? 0d);
            return list;
        }
    }

    public enum TrayType
    {
        IfDesDownThenSrc
    }

    public static class DeviceTraymanager
    {
        /// <summary>Whether the machine has the tray type: the simulated machine has none.</summary>
        public static bool CheckMachineType(TrayType type) => false;
    }

    public enum EnumVariableLoadTips
    {
        LeftTip = 1,
        RightTip = 2
    }

    public enum ModuleDefine
    {
        UI_Module
    }

    public enum LogAction
    {
        Action
    }

    public class LogInfo
    {
        public ModuleDefine Module { get; set; }
        public LogLevel Level { get; set; }
        public LogAction action { get; set; }
        public string Keyword { get; set; }
        public string Message { get; set; }
        public bool LogFirst { get; set; }
        public bool LogSecond { get; set; }

        public void AddLog() => Trace.WriteLine(Module + " " + Keyword + ": " + Message, Level.ToString());
    }
}
