// Stand-in for the robot driver's station parameter store (DriverManager.SingletonHandle): it
// keeps the parameters of the load-tips, tip-choice, unload-tips and ultrasonic stations.
using DriverLib.Engine;

namespace DriverManager
{
    public static class SingletonHandle
    {
        private static LoadTipsMParamWH loadTips;
        private static ChoiceMParamWH choice;
        private static UnloadTipsMParamWH unloadTips;
        private static UltrasonicMParam ultrasonic;

        public static bool ManulSetLoadTipsMParams(LoadTipsMParamWH parameters)
        {
            loadTips = parameters;
            return true;
        }

        public static bool ManulSetChoiceMParams(ChoiceMParamWH parameters)
        {
            choice = parameters;
            return true;
        }

        public static bool ManulSetUnLoadTipsMParams(UnloadTipsMParamWH parameters)
        {
            unloadTips = parameters;
            return true;
        }

        public static bool ManulSetUltrasonicMParams(UltrasonicMParam parameters)
        {
            ultrasonic = parameters;
            return true;
        }

        public static void AddLoadTipsMParams(LoadTipsMParamWH parameters) => loadTips = parameters;

        public static void AddChoiceMParams(ChoiceMParamWH parameters) => choice = parameters;

        public static void AddUnLoadTipsMParams(UnloadTipsMParamWH parameters) => unloadTips = parameters;

        /// <summary>The stored parameters, or null while none were stored.</summary>
        public static LoadTipsMParamWH GetLoadTipsMParams() => loadTips;

        public static ChoiceMParamWH GetChoiceMParams() => choice;

        public static UnloadTipsMParamWH GetUnloadTipsMParams() => unloadTips;
    }
}
