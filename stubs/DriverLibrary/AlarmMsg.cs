// Stand-in for the robot driver's alarm texts (DriverLibrary.AlarmMsg).
namespace DriverLibrary
{
    public static class AlarmMsg
    {
        public const string Alarm_MotionSetError = "Alarm_MotionSetError";
        public const string Alarm_JackedReposError = "Alarm_JackedReposError";
        public const string Alarm_GripperExtend = "Alarm_GripperExtend";
        public const string Alarm_ArmReposError = "Alarm_ArmReposError";
        public const string Alarm_GetHeightError = "Alarm_GetHeightError";
        public const string Error = "Error";
    }
}
