// Stand-in for the robot driver's head manager (HXHeadManager): homes a head's X, Y and Z axes of
// the simulated machine.
using DriverManager;
using DriverLibrary;

namespace DriverLib.Engine
{
    public class HXHeadManager
    {
        public HXHeadEngine EngineHandle { get; } = new HXHeadEngine();
    }

    public class HXHeadEngine
    {
        /// <summary>Puts the head's X, Y and Z axes at 0.</summary>
        public HxResult InitXYZHeadHomePosition(int headIndex)
        {
            AxisSet set = AxesComp.Instance.GetAxisSet(headIndex);
            AxesComp.Instance.MoveTo(set.X, 0f, 100, true);
            AxesComp.Instance.MoveTo(set.Y, 0f, 100, true);
            AxesComp.Instance.MoveTo(set.Z, 0f, 100, true);
            return HxResult.Passed();
        }
    }
}
