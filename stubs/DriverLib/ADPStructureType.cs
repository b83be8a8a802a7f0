// Stand-in for the robot driver's list of liquid-handler structures and interrupt codes
// (DriverLib.Engine): every name the code uses.
namespace DriverLib.Engine
{
    public enum ADPStructureType
    {
        Standard, AArmMachine, AHoleMachine, CAGRMachine, SmallCarMachine, WH_Basic, SH96wellAxis, SH_Basic, XYZ_Except1,
        WH, SH, SHDual, SV, Normal, TestSH, TriWH, TriSH, ETriSH, MultiHead, Union, TsingPitching, Double, Down, Up, Up9_16,
        锭子式, 砂条式, 印章式, xyz轴模式, 顶压式ncu架构, 单ncu单车架构, 组合式, 双目视觉, 单目视觉, 激光雷达,
    }

    /// <summary>The interrupt codes: 1 pause, 2 resume, 3 stop.</summary>
    public enum InterruptEnum
    {
        暂停 = 1,
        继续生产 = 2,
        立刻停止 = 3,
    }

    public enum InterruptType
    {
        Pause = 1,
        Resume = 2,
        Abort = 3,
    }
}
