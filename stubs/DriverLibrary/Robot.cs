// Stand-in for the robot driver's robots and motion module (DriverLibrary): a simulated robot with
// three gripper arms, each of four axes (base Z, base R, hand, hand R), and the module that moves
// them at once.
using System.Collections.Generic;
using System.Linq;

namespace DriverLibrary
{
    public class RobotComp
    {
        private readonly Dictionary<string, HXGripper> grippers = new Dictionary<string, HXGripper>();

        public List<HXAxis> Axes { get; } = new List<HXAxis>();
        public List<AxisSet> Gripers { get; } = new List<AxisSet>();

        public RobotComp()
        {
            for (int i = 0; i < 3; i++)
            {
                int first = i * 10 + 1;
                var set = new AxisSet { Name = "Gripper" + (i + 1), ZAxisID = first, RAxisID = first + 1, HandAxisID = first + 2, HandRAxisID = first + 3 };
                set.AxisIDs = new[] { set.ZAxisID, set.RAxisID, set.HandAxisID, set.HandRAxisID };
                foreach (int id in set.AxisIDs)
                {
                    HXAxis axis = global::DriverManager.SimulatedAxes.Find(set.Name + "_" + id);
                    axis.ID = id;
                    Axes.Add(axis);
                }
                Gripers.Add(set);
            }
        }

        /// <summary>Whether the gripper holds an object.</summary>
        public bool CheckObjectInHand(string gripper, bool refresh, ref bool inHand, bool wait)
        {
            inHand = DriverManager.GrippersComp.Holding;
            return true;
        }

        public HXGripper GripperByName(string name)
        {
            if (!grippers.ContainsKey(name))
            {
                grippers[name] = new HXGripper();
            }
            return grippers[name];
        }

        internal AxisSet GripperSet(string name) => Gripers.FirstOrDefault(g => g.Name == name) ?? Gripers[0];
    }

    public class MotionModule
    {
        public TextLanguage Language { get; } = new TextLanguage();

        public bool AxisMoveAbsolute(RobotComp robot, int axisId, double position, int speed, bool wait, int timeout)
        {
            robot.Axes.First(a => a.ID == axisId).CurPos = (float)position;
            return true;
        }

        public bool GripperRMove(RobotComp robot, string gripper, float position, int speed, float acceleration, int timeout)
        {
            return AxisMoveAbsolute(robot, robot.GripperSet(gripper).HandRAxisID, position, speed, true, timeout);
        }

        public bool GripperMoveAbsolute(RobotComp robot, string gripper, double position, int speed, float acceleration, int timeout)
        {
            return AxisMoveAbsolute(robot, robot.GripperSet(gripper).HandAxisID, position, speed, true, timeout);
        }

        public bool GripperZMove(RobotComp robot, string gripper, float position, bool wait)
        {
            return AxisMoveAbsolute(robot, robot.GripperSet(gripper).ZAxisID, position, 100, wait, 0);
        }

        /// <summary>Sends the named axis of every gripper of the robot to zero.</summary>
        public bool GripperAllAxis(RobotComp robot, string axis, int channel, bool wait)
        {
            foreach (AxisSet set in robot.Gripers)
            {
                AxisMoveAbsolute(robot, axis == "R" ? set.RAxisID : set.ZAxisID, 0d, 100, wait, 0);
            }
            return true;
        }
    }

    /// <summary>Texts in the user's language; the simulated machine has one language.</summary>
    public class TextLanguage
    {
        public string TranslateData(string text) => text;
    }
}
