// Stand-in for the robot driver's engine status (DriverLib): what the simulated engine reports.
using DriverLib.Engine;

namespace DriverLib
{
    public class EngineStatus
    {
        private static readonly EngineStatus instance = new EngineStatus();

        public static EngineStatus GetInstance() => instance;

        public bool Initialized => MethodAction.Instance.IsInitialized;
        public string ModelType => MethodAction.Instance.ModelType.ToString();
    }
}
