// Stand-in for the robot driver's axis names (DriverLibrary): the simulated machine keys its
// axes by these names' text, and the numbers the screens cast keep the axes they mean.
namespace DriverLibrary
{
    public enum AxisType
    {
        // The numbers the screens cast: 0 the gantry X, 2 and 3 the heads' Y, 4 and 5 their Z, 21
        // the gripper, 18 the second head's Z (as Lite200 homes it); the other names follow from 100.
        X = 0, Y1 = 2, Y2 = 3, Z1 = 4, Z2 = 5, ZAxis2 = 18, Grab = 21,
        A = 100, ASTACK_PIPET, ASTACK_PIPET_PUMP, ASTACK_PIPET_TIP, ASTACK_Z1, AX8, AXIS_GrabRotate, AXIS_R, AXIS_X,
        AXIS_XiJiaFB, AXIS_Y, AXIS_Z, AX_Z, ArmRAxis4X, ArmXAxis1Y, ArmYAxis2Z, ArmZAxis3R, AxisCup1R, AxisCup1Z,
        AxisGrab, AxisGrabFB, AxisGrabRotate, AxisGrabUD, AxisGripper1R, AxisGripper1Z, AxisS1, AxisS2, AxisX, AxisY1,
        AxisY2, AxisZ1, AxisZ2, Axis_GrabR, Axis_GrabY, Axis_GrabZ, Axis_Gripper, B, C, CH1, CH2, CH3, CH4, CH5, CH6,
        CH7, CH8, CapZ, Click_C, Click_Z, Click_Z_Var, D, Debug_Intval, Delta, Distributor, DosingSwitching,
        DosingSyringe, DosingUD, DoubleXYMotor, E1, E2, E3, E4, ELEVATOR, EMotor_D0, EMotor_D1, ElisaPlate,
        ElisaPlateSub, ElisaX, ElisaY, FeedMotor, GA, GB_UD_A, GB_UD_B, GL, GR, GalvoXCenter, GalvoYCenter, GrabFB,
        GrabR, GrabRotate, GrabUD, GrabY, GrabZ, GraspDirection, Grip, GripAxis, GripLowerAxis, GripRAxis,
        GripUpperAxis, Gripper, Gripper1, Gripper2, GripperMotor, GripperX, GripperY, GripperZ, H1A, H1P, H1Z, H2P,
        H2Z, Head, Height_L, Height_R, LX, LiftUnclampMotor, MRnaRpGripVAxis, MZ, MagnetX, MagnetZ,
        Nucleic_Extraction_X, Nucleic_Extraction_Y, OAxis, One_C, One_Z_Var, One_Z_W, P, P1, P2, PAxisP1, PAxisP2,
        PLUNGERZ, PUMPS, PipetterS1, PipetterS2, PipetterX1, PipetterZ1, PipetterZ2, Pmove, Ps1, Ps2, PumpAxis,
        Pusher13Z, R, RAxis, RESERVOIR, RRAxis, RX, RY, RZAxisR1, RZAxisR2, ReactionDisc_S, ReactionDisc_X,
        ReactionDisc_Z, STEPPERY, STEPPERZ, Smove, TTAxis, TTTAxis, TiltL, TiltR, TipZ, TrackZ, U2, U3,
        USBGrabUSBGrabXpos, USBGrabUSBGrabYpos, V, VALVE, VPrpGrip0SampleVAxis, VZ, VfAppLiftZAxis, VfLidLiftRAxis,
        VfLidLiftYAxis, VfPickRAxis, VfPickYAxis, VfPickZAxis, WZ, Wormgear, X1, X2, X3, X3_GrabR, X3_GrabRpyM,
        X3_GrabY, X3_GrabZ, X4, XArmA, XArmB, XAxis, XAxis_117, XAxis_120, XAxis_Linear1, X_Axis17, X_Axis18,
        X_Axis19, X_Axis20, Xaxis, Y, Y3, YAxis, YaxisLeft, YaxisRight, Z, Z3, Z4, Z5, Z6, Z7, Z8, ZAxis, ZAxis1,
        ZChannel1, ZChannel2, ZChannel3, ZChannel4, ZChannel5, ZChannel6, ZChannel7, ZChannel8, ZGantry,
        ZTrayY, ZX, ZZ, ZaxisDown, ZaxisUp, Z下_R, Z上_R,
    }
}
