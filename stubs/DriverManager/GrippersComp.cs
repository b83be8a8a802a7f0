// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp): the simulated
// gripper axes, kept like the other axes.
// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp).
using System;
using System.Collections.Generic;
using System.Linq;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverManager
{
    public class GrippersComp : AxesComp
    {
        private readonly List<HXAxis> axes = new List<HXAxis> { new HXAxis("Grab"), new HXAxis("GrabRotate") { Type = HXAxisType.RAxis } };
        private readonly Dictionary<string, HXGripper> grippers = new Dictionary<string, HXGripper>();

        /// <summary>The gripper axes shown so far; a copy, so pollers may walk it.</summary>
        public List<HXAxis> Axes
        {
            get { lock (axes) return new List<HXAxis>(axes); }
        }

        /// <summary>The axis of that name; the simulated machine has every axis it is asked for.</summary>
        public HXAxis GetAxis(string name) => SimulatedAxes.FindOrAdd(axes, name);

        public bool AxisMoveAbs(string name, float position, int speed, float acceleration, int timeout)
        {
            GetAxis(name).CurPos = position;
            return true;
        }

        public void StopMove(IEnumerable<string> names)
        {
        }

        public bool BulidByRFID_sync(string rfidType, int timeout) => true;

        public HXGripper GetGripper(string name)
        {
            lock (grippers)
            {
                if (!grippers.TryGetValue(name, out HXGripper gripper))
                {
                    grippers[name] = gripper = new HXGripper();
                }
                return gripper;
            }
        }

        /// <summary>The simulated gripper holds nothing unless a transport left it closed.</summary>
        public bool CheckObjectInHand(string name, bool wait, out bool hasObject, bool check)
        {
            hasObject = false;
            return true;
        }

        /// <summary>A pick-and-place transport: the gripper axes go to the given point.</summary>
        public void RD_GripTransport(GripTransportMParam parameter, Action<HxResult> done)
        {
            AxisMoveAbs("X", parameter.X, (int)parameter.Speed, parameter.Acc, 0);
            AxisMoveAbs("Y", parameter.Y, (int)parameter.Speed, parameter.Acc, 0);
            AxisMoveAbs("Z", parameter.Z, (int)parameter.Speed, parameter.Acc, 0);
            AxisMoveAbs("GrabRotate", parameter.R, (int)parameter.Speed, parameter.Acc, 0);
            done(HxResult.Passed());
        }

        public GrippersComp()
        {
            GetAxis(AxisType.GrabFB.ToString());
        }

        public void Homing(params AxisType[] names)
        {
            foreach (AxisType name in names)
            {
                GetAxis(name.ToString()).CurPos = 0f;
            }
        }

        public new bool MoveAbsSingleSync(string name, float position, int speed, bool wait, int timeout)
        {
            return AxisMoveAbs(name, position, speed, 0f, timeout);
        }

        public bool Calibrate(string gripKey, int timeout) => true;

        /// <summary>Opens or closes a gripper to the given position.</summary>
        public bool GripAction(int gripperId, int mode, int speed, int acceleration, int position, int force, bool wait)
        {
            return AxisMoveAbs(AxisType.Gripper.ToString() + gripperId, position, speed, acceleration, 0);
        }
    }
}
