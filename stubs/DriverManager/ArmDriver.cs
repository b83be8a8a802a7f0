// Stand-in for the robot driver's arm and gripper drivers (DriverManager): the arms of a device,
// their axes and device sets, on the simulated axes of a component.
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;

namespace DriverManager
{
    /// <summary>An axis as the arm and gripper drivers list it: its id, key and positions.</summary>
    public class DriverAxis
    {
        public DriverAxis(HXAxis axis, int axisId, int boardId = 0, bool isExpert = false)
        {
            Axis = axis;
            AxisId = axisId;
            BoardId = boardId;
            IsExpert = isExpert;
        }

        public HXAxis Axis { get; }
        public string Key => Axis.Name;
        public int AxisId { get; }
        /// <summary>The id of the arm axis that carries this axis.</summary>
        public int BoardId { get; }
        public bool IsExpert { get; }
        public float SafePosition { get; set; }
        public float WorkPosition { get; set; }

        /// <summary>The axis's position from its home.</summary>
        public float GetHomePosition() => Axis.CurPos;
        public float GetSafePosition() => SafePosition;
        public float GetWorkPosition() => WorkPosition;
    }

    /// <summary>The axes a command drives together.</summary>
    public class DeviceSet
    {
        public DeviceSet(params string[] axisKeys)
        {
            AxisKeys = axisKeys;
        }

        public string[] AxisKeys { get; }
    }

    /// <summary>An arm: its id and its channel axes.</summary>
    public class ArmSet
    {
        public ArmSet(int armId)
        {
            ArmId = armId;
            AxisNames = Enumerable.Range(1, 8).Select(c => "Z" + c).ToArray();
        }

        public int ArmId { get; }
        public string[] AxisNames { get; }

        /// <summary>Sets the arm's slaves at home; the simulated arm is always homed.</summary>
        public bool SlaveSetHome() => true;

        /// <summary>Checks the arm's board curves; the simulated boards are always set up.</summary>
        public bool CheckBoardConfigCurve() => true;
    }

    public class ArmDriver
    {
        private readonly AxesComp axes;

        public ArmDriver(AxesComp axes)
        {
            this.axes = axes;
            Arms = new List<ArmSet> { new ArmSet(1), new ArmSet(2) };
            Axes = new List<DriverAxis>
            {
                new DriverAxis(axes.AxisSafeFind("X"), 1),
                new DriverAxis(axes.AxisSafeFind("Y1"), 2),
                new DriverAxis(axes.AxisSafeFind("Z1"), 3),
                new DriverAxis(axes.AxisSafeFind("R1"), 4),
                new DriverAxis(axes.AxisSafeFind("Y2"), 5),
                new DriverAxis(axes.AxisSafeFind("Z2"), 6),
                new DriverAxis(axes.AxisSafeFind("R2"), 7),
                new DriverAxis(axes.AxisSafeFind("GrabUD"), 8, 0, true),
            };
        }

        public List<ArmSet> Arms { get; }
        public List<DriverAxis> Axes { get; }

        /// <summary>The arm's X, Y, Z and R axes.</summary>
        public DeviceSet GetDeviceSet(ArmSet arm) => new DeviceSet("X", "Y" + arm.ArmId, "Z" + arm.ArmId, "R" + arm.ArmId);

        /// <summary>The arm's gripper up-down axis.</summary>
        public DeviceSet GetGripDeviceSet(ArmSet arm) => new DeviceSet("GrabUD");

        public IEnumerable<DriverAxis> GetAxes(DeviceSet set) => set.AxisKeys.Select(key => Axes.FirstOrDefault(a => a.Key == key) ?? new DriverAxis(axes.AxisSafeFind(key), 0));

        /// <summary>Moves every axis of the set to the position.</summary>
        public bool MoveAxes(DeviceSet set, float position, int speed, bool wait)
        {
            bool success = true;
            foreach (string key in set.AxisKeys)
            {
                success &= axes.MoveTo(key, position, speed, wait);
            }
            return success;
        }
    }

    public class GripperDriver
    {
        private readonly AxesComp axes;

        public GripperDriver(AxesComp axes)
        {
            this.axes = axes;
            Axes = new List<DriverAxis>
            {
                new DriverAxis(axes.AxisSafeFind("GrabRotate"), 9, 4),
                new DriverAxis(axes.AxisSafeFind("Grab"), 10, 0, true),
            };
        }

        public List<DriverAxis> Axes { get; }

        private readonly Dictionary<string, HXGripper> grippers = new Dictionary<string, HXGripper>();

        /// <summary>The gripper of a profile.</summary>
        public HXGripper GetGripper(string profile)
        {
            lock (grippers)
            {
                if (!grippers.TryGetValue(profile, out HXGripper gripper))
                {
                    gripper = new HXGripper { Name = profile };
                    grippers[profile] = gripper;
                }
                return gripper;
            }
        }

        /// <summary>Whether the gripper holds an object.</summary>
        public bool CheckObjectInHand(string profile, bool moveFirst, ref bool inHand, bool wait)
        {
            inHand = GrippersComp.Holding;
            return true;
        }

        /// <summary>Wiggles the gripper's jaw to loosen what it holds, ending at the position.</summary>
        public bool WiggleAxis(string profile, float position, int speed, int amplitude, int times) => axes.MoveTo("Grab", position, speed, true);

        /// <summary>Moves the gripper's rotation axis to the position.</summary>
        public bool MoveAxis(string profile, float position, int speed, int acceleration, int timeoutSeconds) => axes.MoveTo("GrabRotate", position, speed, true);
    }
}
