// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp).
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;

namespace DriverManager
{
    public class GrippersComp
    {
        /// <summary>The simulated grippers' axes by name: the gantry X axis and each arm's
        /// gripper, rotation and Z axes.</summary>
        public ConcurrentDictionary<string, object> Axs { get; } = new ConcurrentDictionary<string, object>(
            new[] { "Gripper1", "R1", "Z1", "Gripper2", "R2", "Z2" }.ToDictionary(name => name, name => (object)new Axis { Name = name, Origin = name }));

        public GrippersComp()
        {
            Axs["XAxis"] = new XYAxis { Name = "XAxis", Origin = "XAxis" };
        }

        public IEnumerable<HXAxis> Axes => Axs.Values.Cast<HXAxis>();

        public Dictionary<string, HXGripper> Grippers { get; } = new Dictionary<string, HXGripper>
        {
            ["Gripper1"] = new HXGripper { Name = "Gripper1" },
            ["Gripper2"] = new HXGripper { Name = "Gripper2" },
            ["LGripper011"] = new LGripper { Name = "LGripper011" },
            ["LGripper021"] = new LGripper { Name = "LGripper021" },
            ["双夹爪"] = new HXGripper { Name = "双夹爪" },
        };

        public List<string> keys => Grippers.Keys.ToList();

        /// <summary>The named axis, added when a move first names it.</summary>
        public HXAxis GetAxisByType(string name)
        {
            return (HXAxis)Axs.GetOrAdd(name, key => new Axis { Name = key, Origin = key });
        }

        public HXGripper GetGripperByType(string type)
        {
            return Grippers[type];
        }

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMove(string[] axes)
        {
        }

        public bool TimingBeltGantryMoveTo(string axis, float target, int speed, float acceleration, int timeout)
        {
            GetAxisByType(axis).Position = target;
            return true;
        }

        public bool Grip(string gripper, float target, int speed)
        {
            GetAxisByType(gripper).Position = target;
            return true;
        }

        public bool Grip(string gripper, int target, int speed, float force, int timeout)
        {
            return Grip(gripper, target, speed);
        }

        public bool Rotate(string gripper, float angle, int speed)
        {
            GetAxisByType(gripper + "R").Position = angle;
            return true;
        }

        public bool Rotate(string axis, int angle, int speed, float acceleration, int timeout)
        {
            GetAxisByType(axis).Position = angle;
            return true;
        }

        /// <summary>Whether the gripper holds an object; the simulated gripper holds none.</summary>
        public bool CheckObjectInHand(string gripper, bool wait, out bool haveObject, bool check)
        {
            haveObject = false;
            return true;
        }
    }
}
