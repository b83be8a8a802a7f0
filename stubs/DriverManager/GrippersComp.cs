// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp): the simulated
// gripper axes, kept like the other axes, and whether the gripper holds something.
using System;
using System.Collections.Generic;
using System.Linq;
using DriverLib.Engine;
using DriverLibrary;
using System.IO;
using Alvator.HXStandard;

namespace DriverManager
{
    public class GrippersComp : AxesComp
    {
        /// <summary>The gantry X axis and each arm's gripper, rotation and Z axes.</summary>
        public GrippersComp()
        {
            AddAxis(new XYAxis { Name = "XAxis", Origin = "XAxis" });
            foreach (string name in new[] { "Gripper1", "R1", "Z1", "Gripper2", "R2", "Z2", "Grab" })
            {
                AddAxis(new global::DriverLibrary.Axis { Name = name, Origin = name, Tag = name });
            }
            AddAxis(new global::DriverLibrary.Axis { Name = "GrabRotate", Origin = "GrabRotate", Tag = "GrabRotate", Type = HXAxisType.RAxis });
        }

        /// <summary>A gripper component that lists the given axes (views of the store's) as its own.</summary>
        internal GrippersComp(List<HXAxis> axes) : base(axes)
        {
        }

        public bool AxisMoveAbs(string name, float position, int speed, float acceleration, int timeout)
        {
            return MoveTo(name, position, speed, true);
        }

        public void StopMove(IEnumerable<string> names)
        {
        }

        public bool BulidByRFID_sync(string rfidType, int timeout) => true;

        public HXGripper GetGripper(string name) => GetGripperByType(name);

        /// <summary>
        /// Whether the simulated machine's gripper holds something: a grip, a close or a pick
        /// leaves it holding, an open or a place leaves it empty. Every gripper component and the
        /// engine share it.
        /// </summary>
        internal static bool Holding { get; set; }

        /// <summary>Grips (true) or lets go: the gripper holds something from then on, or not.</summary>
        private static bool Hold(bool hold, bool done = true)
        {
            Holding = hold;
            return done;
        }

        public bool CheckObjectInHand(string name, bool wait, out bool hasObject, bool reset)
        {
            hasObject = Holding;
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

        /// <summary>The gripper axes by name.</summary>
        public Dictionary<string, object> Axs => Axes.ToDictionary(axis => axis.Name, axis => (object)axis, SimulatedAxes.Spellings);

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
            return AxisSafeFind(name);
        }

        /// <summary>The gripper of that type (or name), made on first ask.</summary>
        public HXGripper GetGripperByType(string type)
        {
            lock (Grippers)
            {
                if (!Grippers.TryGetValue(type, out HXGripper gripper))
                {
                    Grippers[type] = gripper = new HXGripper { Name = type };
                }
                return gripper;
            }
        }

        public bool TimingBeltGantryMoveTo(string axis, float target, int speed, float acceleration, int timeout)
        {
            GetAxisByType(axis).Position = target;
            return true;
        }

        /// <summary>Grips at the target; a grip given to the gripper's up-down, front-back or rotation axis
        /// only moves that axis, and the jaw holds what it held.</summary>
        public bool Grip(string gripper, float target, int speed)
        {
            HXAxis axis = GetAxisByType(gripper);
            axis.Position = target;
            return Hold(Holding || !new[] { "GrabUD", "GrabFB", "GrabRotate" }.Any(name => AxisSafeFind(name) == axis));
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


        public EcatBus Ecat400 { get; } = new EcatBus();


        public HXAxis GetAxis(string axis)
        {
            return AxisSafeFind(axis);
        }

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMove(string[] axes)
        {
        }

        public bool MoveAbsSingleAsync(string[] axes, float[] positions, int speed)
        {
            return MoveAbsSingleSync(axes, positions, 100, true);
        }

        public bool CicrulsHorizontal(string axis, float position, int speed, float acceleration, int timeout)
        {
            return MoveTo(axis, position, 100, true);
        }

        public bool Axismove(string name, float position, int speed, float acceleration, int timeout)
        {
            return MoveTo(GetAxisSet(1).VacuumAxis, position, 100, true);
        }

        public bool CrossingZoneGripperAndWait(string name, float position, int speed, float offset, int timeout)
        {
            return MoveTo(GetAxisSet(1).CrossAxis, position + offset, 100, true);
        }

        public bool MoveTo(float x, float y, float z, float w)
        {
            AxisSet set = GetAxisSet(1);
            return MoveAbsSingleSync(new[] { set.XAxis, set.YAxis, set.ZAxis, set.RAxis }, new[] { x, y, z, w }, 100, true);
        }

        public bool GripperClampAndWait(string name, int speed, float force, float position, float timeout)
        {
            return Hold(true, MoveTo(GetAxisSet(1).GripperAxis, position, 100, true));
        }

        public bool GripperFixedFindInit(string name, float position, int speed)
        {
            return MoveTo(GetAxisSet(1).GripperAxis, position, 100, true);
        }

        public bool AbsoluteGripperClampAndWait(string name, float position, int speed, float force)
        {
            return Hold(true, MoveTo(GetAxisSet(1).GripperAxis, position, 100, true));
        }

        public bool GripperAndWait(string name, int speed, float position, int timeout)
        {
            return MoveTo(GetAxisSet(1).GripperAxis, position, 100, true);
        }
        public void Homing(params AxisType[] names)
        {
            foreach (AxisType name in names)
            {
                MoveTo(name.ToString(), 0f, 100, true);
            }
        }

        public bool Calibrate(string gripKey, int timeout) => true;

        /// <summary>Opens or closes a gripper to the given position.</summary>
        public bool GripAction(int gripperId, int mode, int speed, int acceleration, int position, int force, bool wait)
        {
            return AxisMoveAbs(AxisType.Gripper.ToString() + gripperId, position, speed, acceleration, 0);
        }

        /// <summary>Simulated moves end at once, so the grippers are never busy.</summary>
        public bool IsBusy => false;

        public bool MoveAbs(string axis, float position, int speed, bool wait) => MoveTo(axis, position, speed, wait);

        /// <summary>Sends the gripper head to its home: the head axis reaches the position given.</summary>
        public bool BackToHOME(string mode, float position, int speed, int homeSpeed, int timeout)
        {
            return MoveTo("Head", position, speed, true);
        }

        /// <summary>Grips with the gripper's jaw at the position.</summary>
        public bool Grip(string axis, float position, int speed, float force, int timeout) => Hold(true, MoveTo(axis, position, speed, true));

        /// <summary>Turns the gripper to the angle; its rotation axis is the gripper's name with "R".</summary>
        public bool Rotate(string axis, float angle, int speed, float acceleration, int timeout) => MoveTo(axis + "R", angle, speed, true);
        /// <summary>The gripper axes by name.</summary>
        public AxisByName Axis => new AxisByName(this);

        /// <summary>Runs a gripper test; the simulated gripper passes.</summary>
        public bool Execute(string test, int timeoutSeconds) => true;

        public bool HX_Gr_Move(string axis, float target, int speed, float force, int timeoutSeconds) => MoveTo(axis, target, speed, true);

        public object GetDevice(string name) => new HXGripper { Name = name };

        public bool MoveMotorToPosWithResetParam(string gripper, float target, int speed, float force, int timeoutSeconds) => MoveTo(gripper + "_T", target, speed, true);

        /// <summary>The simulated arm's inverse and forward kinematics agree.</summary>
        public bool VerifyArmIkFk(string gripper, out float heightIk, out float heightFk, float height, float tolerance)
        {
            heightIk = height;
            heightFk = height;
            return true;
        }

        public bool NaniotrCompute(string gripper) => true;

        public bool MoveArmSpecialAxisToTeachPos(string channel) => true;

        // Members that the X5 screen calls: the simulated gripper motors by name.
        public bool MoveAbs(string axis, float position, int speed, float acc, int timeout) => MoveTo(axis, position, speed, true);

        /// <summary>The jaws of the simulated gripper: 0 open, 1 closed (a jaw closes as it moves up).</summary>
        public bool OpenAndClose(string[] axes, bool open = true)
        {
            foreach (string axis in axes)
            {
                MoveTo(axis, open ? 0f : 1f, 0, true);
            }
            return Hold(!open);
        }

        /// <summary>Grips twice: the jaws end closed.</summary>
        public bool TwiceGrip(string side, int force) => OpenAndClose(new[] { side }, false);

        public T GetClass<T>(string axis) where T : global::DriverLibrary.HXAxis => GetAxisByType(axis) as T;

        public bool HMoveTo(string axis, float position, int speed, float acceleration, int timeoutSeconds) => MoveTo(axis, position, speed, true);

        // Members that the Lite200 screen calls: the track clamp and the USB gripper.
        public bool IsClampOpen { get; private set; }

        public bool GClose()
        {
            IsClampOpen = false;
            return Hold(true);
        }

        public bool GOpen()
        {
            IsClampOpen = true;
            return Hold(false);
        }

        public bool GrabStripTips(string axis, int position) => MoveTo(axis, position, 100, true);

        public bool MoveAbsSingleSync(string axis, float position, int speed, float force, int timeoutSeconds) => MoveTo(axis, position, speed, true);
        /// <summary>Homes a gripper, or homes or moves a gripper axis with its force (the NucleicAcid screen's names).</summary>
        public bool GrippersHome(string gripper, int timeout) => MoveTo(gripper, 0f, 100, true);
        public bool HomeParam(string axis, float position, int speed, float force, int timeout) => MoveTo(axis, position, speed, true);
        public bool MoveAbsAutoHm(string axis, float position, int speed, float force, int timeout) => MoveTo(axis, position, speed, true);

        /// <summary>Whether the gripper holds an object.</summary>
        public bool GetGripperState(string gripper, int timeoutSeconds) => Holding;

        /// <summary>Moves the axis down to the position until it touches: the simulated axis reaches it.</summary>
        public bool MoveTouch(string axis, float position, int speed, float force, int timeoutSeconds) => MoveTo(axis, position, speed, true);

        /// <summary>Raised when a gripper signal changes; the simulated grippers raise none.</summary>
        public event SignalChangedEventHandler SignalChanged;

        // Members the Elisa screen calls.
        public bool Grab(string gripper, float position, int speed, float force, int timeout) => Hold(true, MoveTo(gripper, position, speed, true));
        public bool MoveAbsolute(string axis, float position, int speed, float acceleration, int timeout) => MoveTo(axis, position, speed, true);
        /// <summary>Resets the device: its axis goes back to 0.</summary>
        public bool ResetDevice(string device, int timeout) => MoveTo(device, 0f, 100, true);

        // Members the X5 screen's calibration wizard and gripper calibration use: each arm's
        // gripper XY part, and a turn of the gripper at a named point.
        private List<GripperXYComp> xyComps;
        public List<GripperXYComp> gripperXYComps => xyComps ??= new List<GripperXYComp> { new GripperXYComp(this, 1), new GripperXYComp(this, 2) };

        public bool Rotate(string code, string target, float angle, float speed, float effectorRev, bool wait) => MoveTo(code, angle, (int)speed, wait);
    

        public static new GrippersComp Instance { get; } = WithNumberedAxes(new GrippersComp());

        public int Velocity { get; private set; }

        public bool Connect() => Connect("def");

        public bool Open() => Hold(false);

        public bool Close() => Hold(true);

        public bool Upward() => true;

        public bool Downward() => true;

        public bool Forward() => true;

        public bool Rearward() => true;

        public void SetVel(int speed) => Velocity = speed;

        /// <summary>Checks the gripper's length against its tolerance: it holds.</summary>
        public bool LengthCheck(string gripper, int tolerance) => true;

        /// <summary>Measures the jaw's length: the simulated jaw measures right.</summary>
        public bool Measurement(string name, EJaw jaw) => true;

        /// <summary>Moves the named gripper axis to the position.</summary>
        public bool SetPos(string axis, float position, int speed, float acceleration, int timeout)
        {
            AxisSafeFind(axis).CurPos = position;
            return true;
        }
    
}
}
