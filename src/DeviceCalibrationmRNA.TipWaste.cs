using DriverLib.Engine;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    /// <summary>
    /// The arm steps, settings and strings the tip waste test (DeviceCalibrationmRNA.5.cs) calls
    /// and that no piece declares.
    /// </summary>
    public partial class DeviceCalibrationmRNA
    {
        /// <summary>The screen's settings the tip waste test reads.</summary>
        private static class Config
        {
            /// <summary>The tip test type; 0 when none is set.</summary>
            public static int TipTestType { get; set; }
        }

        /// <summary>The hidden strings of the tip waste test's messages.</summary>
        private static class Statics
        {
            public static string GetString(int id) => "Message " + id;
        }

        /// <summary>Moves the X axis of arm armId to the position, waiting for the move when asked.</summary>
        private Task<HxResult> ArmMove(int armId, double position, bool wait)
        {
            return Task.Run(() => aYti701ZTf.MoveTo(aYti701ZTf.GetAxisSet(armId).X, (float)position, 100, wait)
                ? HxResult.Passed()
                : new HxResult { Result = ResultType.Fail });
        }

        /// <summary>
        /// The step the second tip waste run starts with. The code shows only its two numbers
        /// (9, 4), not its work, so the simulated machine has nothing to do.
        /// </summary>
        private Task ArmPNNoRing(int first, int second) => Task.CompletedTask;

        /// <summary>Resets the machine after a failed step; the reset's result goes in result.</summary>
        private Task 复位(HxResult result)
        {
            return Task.Run(() => { result.Result = MethodAction.Instance.Reset().Result; });
        }

        /// <summary>The water step after the arm sequence: the machine washes, and the step succeeds.</summary>
        private Task<bool> 清水(HxResult result)
        {
            return Task.Run(() =>
            {
                MethodAction.Instance.Wash(true);
                MethodAction.Instance.Wash(false);
                return true;
            });
        }
    }
}
