// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp): the simulated
// gripper axes, kept like the other axes.
namespace DriverManager
{
    public class GrippersComp : AxesComp
    {
        /// <summary>The jaws of the simulated gripper: 0 closed, 1 open.</summary>
        public bool OpenAndClose(string[] axes, bool open = true)
        {
            foreach (string axis in axes)
            {
                MoveTo(axis, open ? 1f : 0f, 0, true);
            }
            return true;
        }

        /// <summary>Grips twice: the jaws end closed.</summary>
        public bool TwiceGrip(string side, int force) => OpenAndClose(new[] { side }, false);

        public T GetClass<T>(string axis) where T : global::DriverLibrary.HXAxis => GetAxisByType(axis) as T;

        public bool HMoveTo(string axis, float position, int speed, float acceleration, int timeoutSeconds) => MoveTo(axis, position, speed, true);
    }
}
