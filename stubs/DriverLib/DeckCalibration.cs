// Stand-in for the robot driver's deck module and calibration system (DriverLib.Engine): the
// simulated workstation's trays, its tip jobs and axis moves, which end at once, and the
// calibration of measured points against their targets.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using DriverLib.Common;
using DriverLib.DataType;
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverLib.Engine
{
    public enum Channel
    {
        A, B, C, D, E, F, G, H,
    }


    public class xy2d
    {
        public float x { get; set; }
        public float y { get; set; }
    }

    public class AxisValue
    {
        public AxisValue(Axis axis, float value)
        {
            this.axis = axis;
            this.value = value;
        }

        public Axis axis { get; }
        public float value { get; }
    }

    public class Speed
    {
        public Speed(Axis axis, int value)
        {
            this.axis = axis;
            this.value = value;
        }

        public Axis axis { get; }
        public int value { get; }
    }

    public class Load_TipsMParamWH
    {
        public int loadConfig { get; set; }
        public int channelCount { get; set; }
    }

    /// <summary>A tray of the deck and the channels working on it.</summary>
    public class Trays
    {
        public int Index { get; set; }
        public int ChannelCount { get; set; }
    }

    /// <summary>The driver of one rack of a tray; the simulated tip rack never runs empty.</summary>
    public class TrayDriver
    {
        public bool GetNoTipsHole() => true;
    }

    public static class gModule
    {
        /// <summary>Signalled when a motion has finished; the simulated motions finish at once.</summary>
        public static EventWaitHandle mMoveFinish { get; } = new ManualResetEvent(true);

        public static Task<Trays> loadTray(int index, int channelCount) => Task.FromResult(new Trays { Index = index, ChannelCount = channelCount });

        /// <summary>Unloads the tips at the point; each channel reports where it touched: where the arm's X and Y axes reached.</summary>
        public static Task<Dictionary<Channel, xy2d>> UnloadTipsMWH(Trays trays, UnloadTipsMParamWH param)
        {
            MethodAction.Instance.UnloadTip(param);
            AxesComp axes = AxesComp.Instance;
            DriverLibrary.AxisSet set = axes.GetAxisSet(param.armId != 0 ? param.armId : MethodAction.Instance.ArmIds[0]);
            var touched = new Dictionary<Channel, xy2d>();
            for (int i = 0; i < Math.Max(1, trays.ChannelCount); i++)
            {
                touched[(Channel)i] = new xy2d { x = axes.GetPosition(set.X), y = axes.GetPosition(set.Y) };
            }
            return Task.FromResult(touched);
        }

        /// <summary>Loads tips on the first channelCount channels (all if none given); an unload drops them all.</summary>
        public static Task LoadTipsMWH(TrayDriver driver, Load_TipsMParamWH param) => Task.FromResult(MethodAction.MountTips(null, param.channelCount, true, HxResult.Passed()));
        public static Task UnLoadTipsMWH(TrayDriver driver) => Task.FromResult(MethodAction.MountTips(null, 0, false, HxResult.Passed()));
    }

    public static class gDevice
    {
        private static readonly Dictionary<PointInstrument.RackType, TrayDriver> racks = new Dictionary<PointInstrument.RackType, TrayDriver>
        {
            [PointInstrument.RackType.RackTip] = new TrayDriver(),
        };

        public static Dictionary<PointInstrument.RackType, TrayDriver> getTrayDriver(Trays trays) => racks;

        /// <summary>The workstation's axes A1..A3 go to their values at once.</summary>
        public static Task moveWH(AxisValue[] values, Speed[] speeds)
        {
            var axes = ComponentsManager.Instance.ComponentDic[HXConstant.Component_Axes] as AxesComp;
            foreach (AxisValue value in values)
            {
                axes.MoveTo(value.axis.ToString(), value.value, 0, true);
            }
            return Task.CompletedTask;
        }
    }

    public class TimeoutResult<T>
    {
        public T target { get; set; }
        public bool timedOut { get; set; }
    }

    public static class Adpter
    {
        /// <summary>Runs the function, giving up after the seconds given.</summary>
        public static async Task<TimeoutResult<T>> RunCallFuncWithTimeoutAsync<T>(Func<T> func, int seconds, bool throwOnTimeout)
        {
            Task<T> run = Task.Run(func);
            if (await Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(seconds))) != run)
            {
                return new TimeoutResult<T> { timedOut = true };
            }
            return new TimeoutResult<T> { target = run.Result };
        }
    }

    public static class Misc
    {
        /// <summary>The simulated instrument is never locked.</summary>
        public static Task<bool> CheckIntrumentIsUnlockAsync() => Task.FromResult(true);
    }


    /// <summary>The four corners and heights of a device calibration, one CSV row.</summary>
    public class CalibDeviceLiteUP_D
    {
        public float axis_x1 { get; set; }
        public float axis_x2 { get; set; }
        public float axis_y1 { get; set; }
        public float axis_y2 { get; set; }
        public float axis_z1 { get; set; }
        public float axis_z2 { get; set; }
        public int channel { get; set; }
    }

    /// <summary>One corner of a device calibration: its target, where it was touched, the offset.</summary>
    public class XYZTransCalibData
    {
        public XYZTransCalibData() { }

        public XYZTransCalibData(CalibDeviceLiteUP_D calib, xy2d touched, int corner)
        {
            Corner = corner;
            TargetX = corner == 1 || corner == 4 ? calib.axis_x1 : calib.axis_x2;
            TargetY = corner <= 2 ? calib.axis_y1 : calib.axis_y2;
            TargetZ = calib.axis_z2;
            MeasuredX = touched.x;
            MeasuredY = touched.y;
        }

        public int Corner { get; set; }
        public float TargetX { get; set; }
        public float TargetY { get; set; }
        public float TargetZ { get; set; }
        public float MeasuredX { get; set; }
        public float MeasuredY { get; set; }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public float OffsetZ { get; set; }
    }

    /// <summary>
    /// The calibration of measured corners: mode 2 gives the Z offset from the height given, any
    /// other mode the X and Y offsets.
    /// </summary>
    public class MachineCalibSys
    {
        public List<XYZTransCalibData> XYZTransfer_cal(List<XYZTransCalibData> data, int mode, float value)
        {
            foreach (XYZTransCalibData corner in data)
            {
                if (mode == 2)
                {
                    corner.OffsetZ = value - corner.TargetZ;
                }
                else
                {
                    corner.OffsetX = corner.MeasuredX - corner.TargetX;
                    corner.OffsetY = corner.MeasuredY - corner.TargetY;
                }
            }
            return data;
        }
    }

    public class HardAndCalibraSys
    {
        public static HardAndCalibraSys Instance { get; } = new HardAndCalibraSys();

        private readonly MachineCalibSys machineCalibSys = new MachineCalibSys();

        public MachineCalibSys getMachineCalibSys() => machineCalibSys;
    }
}

namespace DriverLib.Common
{
    public enum Axis
    {
        A1, A2, A3,
    }
}
