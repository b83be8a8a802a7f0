// Stand-in for the robot driver's device access (DriverManager.DriverManager): the simulated
// device and its arm.
using DriverLib.Engine;

namespace DriverManager
{
    public class DriverManager
    {
        private static readonly DriverManager device = new DriverManager();

        public static DriverManager GetDevice_HX() => device;

        public ArmPart armPart { get; } = new ArmPart();
    }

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
