// Stand-in for the robot driver's command parameters (DriverLib.Engine): what the screens fill in
// before a command.
namespace DriverLib.Engine
{
    public class HomeMParam
    {
    }

    public class LoadTipsMParamWH
    {
        public int armId;
        public int channelCount;
        public float xAxisVal;
        public float yAxisVal;
        public float basezAxisVal;
        public float[] zAxisVal;
        public int[] channelId;
        public int loadModel;
    }

    public class UnloadTipsMParamWH
    {
        public int armId;
        public int channelCount;
        public float xAxisVal;
        public float yAxisVal;
        public float basezAxisVal;
        public float[] zAxisVal;
        public int[] channelId;
    }

    public class ChoiceMParamWH
    {
        public int armId;
        public int channelId;
        public float xAxisVal;
        public float yAxisVal;
        public float zAxisVal;
        public float basezAxisVal;
        public int choiceAfterDelay;
        public float offsetT;
        public float speed;
        public float offsetH;
        public string name;
        public string description;
        public bool doNextHead;
        public int mode;
    }

    public class UltrasonicMParam
    {
        public string name;
        public float zStart;
        public float zEnd;
        public int channel;
        public float step;
        public float speed;
        public float threshold;
        public float maxDepth;
        public float xSpeed;
        public float ySpeed;
        public float[] xOffsets;
        public float[] yOffsets;
    }

    public class GripTransportMParam
    {
        public float AxisSpeed { get; set; }
        public float FlashDelay { get; set; }
        public float CenterDistance { get; set; }
        public float StepRate { get; set; }
        public float EmptyFlashCount { get; set; }
        public float Length { get; set; }
        public float Speed { get; set; }
        public float TriggerDelay { get; set; }
        public float AccelerationRatio { get; set; }
        public float SpeedTotalTime { get; set; }
    }

    public class AspirateMParamWH
    {
        public int armId;
        public int channelCount;
        public int[] channelId;
        public float xAxisVal;
        public float yAxisVal;
        public float basezAxisVal;
        public float[] zAxisVal;
        public float[] pAxisVal;
        public float aspirateSpeed;
        public float aspirateAcceleration;
        public float aspirateDeceleration;
        public bool isBeforeAir;
        public float beforeAirpAxisVal;
        public int beforeAirDelay;
        public bool isAfterAir;
        public float afterAirpAxisVal;
        public int afterAirDelay;
        public bool isSurvey;
        public float aspirateEnterSpeed;
        public float aspirateOutSpeed;
        public bool isMix;
        public int mixCount;
        public float mixvolume;
        public float mixzAxisVal;
        public bool isIncLiquidBefore;
        public float IncLiquidBeforepAxisVal;
        public bool isIncLiquidAfter;
        public float IncLiquidAfterpAxisVal;
        public int aspirateDelay;
        public bool isKnockWall;
        public int knockDirection;
        public float knockWellzAxisVal;
        public float knockWellxOryAxisVal;
        public float knockSpeed;
        public int knockWallDelay;
    }

    /// <summary>Runs single liquid-handling commands on the simulated machine.</summary>
    public class HxActionManager
    {
        public HxResult AspirateExec(AspirateMParamWH param) => HxResult.Passed();
        public HxResult UnloadTipsExec(UnloadTipsMParamWH param) => MethodAction.Instance.UnLoadTips(param);
    }
}

namespace DriverLib
{
    /// <summary>Register names of the gripper commands.</summary>
    public static class DCmd
    {
        public const string RegGripExecNozzleCode = "RegGripExecNozzle";
    }
}
