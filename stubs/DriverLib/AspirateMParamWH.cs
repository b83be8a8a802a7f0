// Stand-in for the robot driver's aspirate parameters (DriverLib.Engine.AspirateMParamWH).
namespace DriverLib.Engine
{
    public class AspirateMParamWH
    {
        public int armId;
        public int channelCount;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public int[] channelId;
        public float basezAxisVal;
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
        public float[] pAxisVal;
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
}
