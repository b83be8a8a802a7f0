// Stand-in for the robot driver's message interface (DriverManager.MyDriverManager): a topic sent
// to the simulated machine is carried out at once; 0 is success.
namespace DriverManager
{
    public enum TopicCode
    {
        LOADTIPSMULTIPLESWH,
    }

    public interface IAPISend
    {
        int mainID { get; }

        int Send(TopicCode topic, int id, object param);
    }

    public static class MyDriverManager
    {
        public static IAPISend DriveIns { get; } = new SimulatedSend();

        private class SimulatedSend : IAPISend
        {
            public int mainID => 1;

            public int Send(TopicCode topic, int id, object param)
            {
                if (topic == TopicCode.LOADTIPSMULTIPLESWH)
                {
                    DriverLib.Engine.MethodAction.Instance.LoadTip((DriverLib.Engine.LoadTipsMParamWH)param);
                }
                return 0;
            }
        }
    }

    /// <summary>The texts of the liquid-handling checks; no file holds them, so each gives its hidden form.</summary>
    public class GlobalData
    {
        public static GlobalData accessor { get; } = new GlobalData();

        public string WhLiquidhadlingFive => "Message " + nameof(WhLiquidhadlingFive);
        public string WasteLiquidLighter30 => "Message " + nameof(WasteLiquidLighter30);
        public string WasteLiquidLighter20 => "Message " + nameof(WasteLiquidLighter20);
    }
}
