// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp).
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager
{
    public class GrippersComp
    {

        private readonly AxesComp axes = new AxesComp();
        private readonly Dictionary<string, HXGripper> grippers = new Dictionary<string, HXGripper>();

        public IEnumerable<HXAxis> Axes => axes.Axes;

        /// <summary>Simulated moves end at once, so the grippers are never busy.</summary>
        public bool IsBusy => false;

        public object GetAxis(string axis) => axes.GetAxis(axis);

        public bool MoveAbs(string axis, float position, int speed, bool wait) => axes.MoveTo(axis, position, speed, wait);

        public void StopMove(string[] axisNames)
        {
        }

        /// <summary>Sends the gripper head to its home: the head axis reaches the position given.</summary>
        public bool BackToHOME(string mode, float position, int speed, int homeSpeed, int timeout)
        {
            return axes.MoveTo("Head", position, speed, true);
        }

        public HXGripper GetGripperByType(string code)
        {
            if (!grippers.ContainsKey(code))
            {
                grippers[code] = new HXGripper();
            }
            return grippers[code];
        }

        public object GetAxisByType(string axis) => axes.GetAxis(axis);

        /// <summary>Closes or opens the gripper to the position.</summary>
        public bool Grip(string axis, float position, int speed, float force, int timeout) => axes.MoveTo(axis, position, speed, true);

        /// <summary>Turns the gripper to the angle; its rotation axis is the gripper's name with "R".</summary>
        public bool Rotate(string axis, float angle, int speed, float acceleration, int timeout) => axes.MoveTo(axis + "R", angle, speed, true);
    }
}
