// Stand-in for the robot driver's arm access (DriverManager.ArmPart): homes the simulated arm.
using DriverLib.Engine;

namespace DriverManager
{
    public class ArmPart
    {
        /// <summary>Sends X, Y and Z of the head to zero.</summary>
        public HxResult XYZHome(int head)
        {
            foreach (string axis in new[] { "X", "Y", "Z" })
            {
                DriverComponents.AxesComp.MoveTo(axis, 0f, 100, true);
            }
            return HxResult.Passed();
        }
    }
}
