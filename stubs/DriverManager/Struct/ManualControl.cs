// Stand-in for the robot driver's manual-control widget (DriverManager.Struct.ManualControl): its
// lid button runs at once on the simulated machine.
using DriverLib.Engine;

namespace DriverManager.Struct.ManualControl
{
    public class ManualControl
    {
        public bool IsOpen { get; private set; }

        public HxResult FitOnButtonClick(bool open, object[] args)
        {
            IsOpen = open;
            return HxResult.Passed();
        }
    }
}
