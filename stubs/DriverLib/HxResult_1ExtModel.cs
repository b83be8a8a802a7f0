// Stand-in for the robot driver's result with a preset outcome (DriverLib.Engine.HxResult_1ExtModel).
namespace DriverLib.Engine
{
    public class HxResult_1ExtModel : HxResult
    {
        public HxResult_1ExtModel(ResultType result)
        {
            Result = result;
            AlarmInfo = string.Empty;
        }
    }
}
