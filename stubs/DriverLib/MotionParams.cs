// Stand-ins for the robot driver's command parameters (DriverLib.Engine): tip load, tip unload,
// choice (tip correction), ultrasonic cleaning, aspirate, dispense and gripper transport. Each
// holds the fields the screens set, in the spellings they use.
using DriverLibrary;

namespace DriverLib.Engine
{
    /// <summary>Deck regions a gripper or arm moves between.</summary>
    public enum GripRegion
    {
        TrashPF,
        汽车座椅_翻转旋转,
        汽车座椅_翻转前,
        汽车座椅_翻转后,
    }

    public enum WellChoice
    {
        AllWells,
    }

    public enum ETestClassify
    {
        eTipT,
    }

    public class LoadTipsMParamWH
    {
        public int armId;
        public int channelCount;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public int[] channelId;
        public float basezAxisVal;
        public int loadModel;
        public AxisSet Axes;
        public GripRegion Src;
        public int SrcLabWare;
        public int SrcWell;
        public int Type;
        public int TipChannel;
        public int TipGrid;
        public int Speed;
        public int LoadHeight;
        public int GapHeight;
        public int Space;
        public int zMoveMode;
        public int ArmId;
        public int Count;
        public float PositionX;
        public float PositionY;
        public float[] PositionZ;
        public int[] Channels;
        public float Offset;
    }

    public class UnloadTipsMParamWH
    {
        public int armId;
        public int channelCount;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public int[] channelId;
        public float basezAxisVal;
        public AxisSet Axes;
        public GripRegion Dest;
        public ushort DestLabWare;
        public int DestWell;
        public int Type;
        public int TipChannel;
        public ushort TipGrid;
        public int Speed;
        public int UnloadHeight;
        public int GapHeight;
        public int Space;
        public int zMoveMode;
        public int ArmId;
        public int Count;
        public float PositionX;
        public float PositionY;
        public float[] PositionZ;
        public int[] Channels;
        public float Offset;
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
        public float currentLengthOfTip;
        public float xLengthOfGap;
        public float yLengthOfGap;
        public string latticeName;
        public string centerPointVal;
        public bool enableSupersonic;
        public int choiceMode;
        public AxisSet Axes;
        public int Type;
        public GripRegion Src;
        public int Direction;
        public int AspirateGrid;
        public int ChoiceSpeed;
        public int ChoiceVol;
        public int ArmId;
        public int Channel;
        public float PositionX;
        public float PositionY;
        public float PositionZ;
        public float Offset;
        public int Timeout;
        public float Volume;
        public float StartOffset;
        public float EndOffset;
        public string LiquidName;
        public string ContainerName;
        public bool Enable;
        public int Mode;
    }

    public class UltrasonicMParam
    {
        public string latticeName;
        public int ultrasonicObjectType;
        public float objectCenterXVal;
        public float objectCenterYVal;
        public float objectDivideRowCount;
        public float objectDivideColumnCount;
        public float objectDividePointA1ToA2Val;
        public float objectDividePointA1ToB1Val;
        public float objectDividePointA1ToLongVal;
        public float objectDividePointA1ToWideVal;
        public float[] objectDividePointXVal;
        public float[] objectDividePointYVal;
        public string LiquidName;
        public float PositionX;
        public float PositionY;
        public int Count;
        public float Duration;
        public float Depth;
        public float Diameter;
        public float Power;
        public float InHeight;
        public float OutHeight;
        public float[] OffsetsX;
        public float[] OffsetsY;
    }

    public class AspirateMParamWH
    {
        public AxisSet Axes;
        public GripRegion Src;
        public int SrcLabWare;
        public int SrcWell;
        public int Src_WellChannel;
        public int Src_WellGrid;
        public double Src_dx;
        public double Src_dy;
        public int Type;
        public int AspirateType;
        public int Volume;
        public int Speed;
        public int Clearance;
        public int Space;
        public int PreExtractionVolume;
        public int MobileHeight;
        public int RecycleHeight;
        public int LiquidLevelHeight;
        public int Mix_Second;
    }

    public class DispenseMParamWH
    {
        public AxisSet Axes;
        public GripRegion Src;
        public int SrcLabWare;
        public int SrcWell;
        public int Src_WellChannel;
        public int Src_WellGrid;
        public double Src_dx;
        public double Src_dy;
        public int Type;
        public int DispenseType;
        public int Volume;
        public int Speed;
        public int Clearance;
        public int Space;
        public int AfterExtractionVolume;
        public int MobileHeight;
        public int RecycleHeight;
        public int LiquidLevelHeight;
        public int Mix_Second;
    }

    public class GripTransportMParam
    {
        public float ValveValue;
        public float X;
        public float Y;
        public float Z;
        public float W;
        public float Angle;
        public float Mode;
        public float Acce;
        public float Speed;
        public float Dece;
        public AxisSet Axes;
        public GripRegion Src;
        public GripRegion Dest;
        public int SrcWell;
        public int SrcWellChannel;
        public int SrcWellGrid;
        public int DestWell;
        public int DestWellChannel;
        public int DestWellGrid;
        public double LiquidHigh;
        public double RecycleHigh;
        public bool AutoTip;
        public bool AutoRetract;
        public bool AutoRecycle;
        public bool AutoLids;
    }
}
