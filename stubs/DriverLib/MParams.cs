// Stand-in for the robot driver's command parameters (DriverLib.Engine): the settings a caller
// gives the simulated machine's home, tip, choice, ultrasonic, aspirate, transport and
// calibration commands, in the spellings the callers use.
using System.Collections.Generic;
using DriverLibrary;
using LibDeviceUI.Models;

namespace DriverLib.Engine
{
    public class HomeMParam
    {
    }

    public class LoadTipsMParam
    {
        public int armId;
        public int channelCount;
        public int[] channelId;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public float basezAxisVal;
        public int loadModel;
    }

    public class LoadTipsMParamWH : LoadTipsMParam
    {
        public ushort head;
        public int ArmId;
        public int ChannelCount;
        public float X;
        public float Y;
        public float[] Z;
        public int[] Channels;
        public float Offset;
        public int Count;
    }

    public class UnloadTipsMParam
    {
        public int armId;
        public int channelCount;
        public int[] channelId;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public float basezAxisVal;
    }

    public class UnloadTipsMParamWH : UnloadTipsMParam
    {
        public ushort head;
        public int ArmId;
        public int ChannelCount;
        public float X;
        public float Y;
        public float[] Z;
        public int[] Channels;
        public float Offset;
    }

    public class ChoiceMParam
    {
        public int armId;
        public int channelId;
        public float xAxisVal;
        public float yAxisVal;
        public float zAxisVal;
        public float basezAxisVal;
        public int choiceAfterDelay;
        public float currentLengthOfTip;
        public float xLengthOfGap;
        public float yLengthOfGap;
        public string latticeName;
        public string centerPointVal;
        public bool enableSupersonic;
        public int choiceMode;
    }

    public class ChoiceMParamWH : ChoiceMParam
    {
        public ushort head;
        public IEnumerable<XingLieModel.Agrs> Agrs;
        public int Cols;
        public bool IsUse;
        public int ArmId;
        public int Channel;
        public float X;
        public float Y;
        public float Z;
        public float ZOffset;
        public float Volume;
        public float XOffset;
        public float YOffset;
        public string LiquidClass;
        public string MethodName;
        public bool Enabled;
        public int Count;
        public int Delay;
    }

    public class UltrasonicMParam
    {
        public string LiquidClass;
        public float X;
        public float Y;
        public int Count;
        public float Duration;
        public float Power;
        public float Depth;
        public float Z;
        public float Speed;
        public float Acceleration;
        public float[] XOffsets;
        public float[] YOffsets;
        public string latticeName;
        public float objectCenterXVal;
        public float objectCenterYVal;
        public int ultrasonicObjectType;
        public float objectDivideRowCount;
        public float objectDivideColumnCount;
        public float objectDividePointA1ToA2Val;
        public float objectDividePointA1ToB1Val;
        public float objectDividePointA1ToLongVal;
        public float objectDividePointA1ToWideVal;
        public float[] objectDividePointXVal;
        public float[] objectDividePointYVal;
    }

    public class AspirateMParamWH
    {
        public int armId;
        public int channelCount;
        public int[] channelId;
        public bool isBeforeAir;
        public float beforeAirpAxisVal;
        public int beforeAirDelay;
        public bool isAfterAir;
        public float afterAirpAxisVal;
        public int afterAirDelay;
        public bool isSurvey;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public float basezAxisVal;
        public float aspirateSpeed;
        public float aspirateAcceleration;
        public float aspirateDeceleration;
        public float mixzAxisVal;
        public float aspirateEnterSpeed;
        public float aspirateOutSpeed;
        public bool isMix;
        public float mixvolume;
        public int mixCount;
        public float mixSpeed;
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

    public class GripTransportMParam
    {
        public int Arm;
        public DriverLib.TransportType tranType;
        public int sourceId;
        public int sourceRegion;
        public int targetRegion;
        public int gripState;
        public int squeezeVal;
        public int spreadVal;
        public int gripSpeed;
        public float xAxisVal;
        public float yAxisVal;
        public float zAxisVal;
        public float basezAxisVal;
        public float angleVal;
        public int GripMode;
        public int PosY;
        public int PosZ;
        public int Offset;
        public int Times;
        public int Duration;
        public int Speed;
        public int Acceleration;
        public float PosX;
        public float PosR;
    }

    public class CalGrabPositionParam
    {
        public ushort head;
        public float destY;
        public float destR;
        public float destZ;
        public float destXR1R2;
        public float destXR2;
        public bool yDoSecond;
        public bool touchPinLoosenSameTime;
        public AxisSet axes;
    }
}
