// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp).
namespace DriverManager
{
    public class GrippersComp
    {

        // Members that the X5 screen calls: the simulated gripper motors by name.
        private readonly SimulatedAxes motors = new SimulatedAxes();

        public System.Collections.Generic.List<global::DriverLibrary.HXAxis> Axes => motors.All;

        public global::DriverLibrary.HXAxis GetAxis(string name) => motors.Get(name);

        public bool MoveAbs(string axis, float position, int speed, float acc, int timeout) => motors.Move(axis, position);

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMove(params string[] axes)
        {
        }
    }
}
