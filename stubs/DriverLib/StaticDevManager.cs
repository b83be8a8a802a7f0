// Stand-in for the instrument list of the robot driver (StaticDevManager, DeveiceInstance_HX):
// the simulated instruments, each with a machine whose status changes are reported to listeners.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DriverLib.Engine
{
    public enum MachineStatus
    {
        Disconnected,
        Connected,
        MachineIdle,
        MachineBusy,
        ParamChangeSuccess,
        ParamChangeFailed,
        HaveAlarm,
        HandleOffline
    }

    public class HXMachineBase
    {
        public event Func<MachineStatus, string, Task<bool>> OnMachineStatusEvent;
    }

    public class HXMachine
    {
        public HXMachineBase MachiBase { get; } = new HXMachineBase();
    }

    public static class StaticDevManager
    {
        public static List<HXMachine> HX_MachineList { get; } = new List<HXMachine> { new HXMachine() };
    }

    public class DeveiceInstance_HX
    {
        public static DeveiceInstance_HX Ins_HX { get; } = new DeveiceInstance_HX();

        public int MachineIndex_HX { get; set; }
        public bool isAddHandleLog_HX { get; set; }
    }
}
