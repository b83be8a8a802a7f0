// Stand-in for the robot driver's component keys (DriverManager.GVL).
namespace DriverManager.GVL
{
    public static class FlowConst
    {
        public const string AXES_COMP = "AxesComp";
        public const string TIPS_COMP = "TipsComp";
        public const string GRIPPERS_COMP = "GrippersComp";
    }
}
