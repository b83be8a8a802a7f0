// Stand-in for the robot driver's manager (DriverManager.DriverManager): hands out the simulated
// axis behind a command name, and the simulated machine's axes and grippers through the static
// _DriverManager.
using DriverLib;
using DriverLib.Engine;
using DriverManager.DriverLibrary;
using XUI;

namespace DriverManager
{
    public class DriverManager
    {
        public static DriverManager Instance { get; } = new DriverManager();

        public SimulatedAxis GetAxis(ESys2DCmd command) => new SimulatedAxis(command.ToString());

        public static DriverManager _DriverManager { get; } = new DriverManager();

        public AxesComp AxesCompHandle { get; } = DriverLibraryStorage.axesComp;
        public GrippersComp GrippersCompHandle { get; } = DriverLibraryStorage.gripperComp;
    

        private static readonly DriverManager device = new DriverManager();

        public static DriverManager GetDevice_HX() => device;

        public ArmPart armPart { get; } = new ArmPart();
    

        /// <summary>The device's latest data records, by name; the simulated device has none.</summary>
        public static System.Collections.Generic.Dictionary<string, object> GetVLatestMdbData() => new System.Collections.Generic.Dictionary<string, object>();
}

    /// <summary>One axis of the simulated machine: homing puts it at 0, a move at its target.</summary>
    public class SimulatedAxis
    {
        private readonly string name;

        public SimulatedAxis(string name)
        {
            this.name = name;
        }

        public float Target { get; set; }

        private static AxesComp Axes => ComponentsManager.Instance.ComponentDic[HXConstant.Component_Axes] as AxesComp;

        public HxResult AxisHoming()
        {
            Axes.MoveTo(name, 0f, 0, true);
            return HxResult.Passed();
        }

        public HxResult AxisMove()
        {
            Axes.MoveTo(name, Target, 0, true);
            return HxResult.Passed();
        }
    }
}
