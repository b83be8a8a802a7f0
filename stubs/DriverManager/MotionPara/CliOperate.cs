// Stand-in for the robot driver's winch and main-motor commands (DriverManager.MotionPara): the
// simulated machine carries them out at once and keeps the test parameters it is sent.
using DriverLib.Engine;

namespace DriverManager.MotionPara
{
    public static class CliSysSetOperate
    {
        public static HxResult AutoTension() => HxResult.Passed();
    }

    public static class CliMotionDebugOperate
    {
        public static bool TestRunning { get; private set; }

        public static HxResult MainMotor_PesTestQuery() => HxResult.Passed(TestRunning.ToString());

        public static HxResult MainMotor_PesTestStart()
        {
            TestRunning = true;
            return HxResult.Passed();
        }

        public static HxResult MainMotor_PesTestEnd()
        {
            TestRunning = false;
            return HxResult.Passed();
        }

        public static HxResult MainMotor_PesTestSet(MortorPesTestParaModel parameters) => HxResult.Passed();
    }

    /// <summary>The shared main-motor test parameters.</summary>
    public class MortorPesTestParaModel
    {
        private static readonly MortorPesTestParaModel instance = new MortorPesTestParaModel();

        public static MortorPesTestParaModel GetInstance() => instance;
    }
}
