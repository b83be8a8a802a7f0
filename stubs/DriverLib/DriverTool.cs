// Stand-in for the robot driver's method runner (DriverLib): a method of the machine by its code,
// carried out at once by the simulated machine.
using System.Collections.Generic;
using System.Threading;

namespace DriverLib
{
    public class MethodBase
    {
        public MethodBase(string code)
        {
            Code = code;
        }

        /// <summary>The method's code, e.g. "010501".</summary>
        public string Code { get; }
    }

    public class DriverTool
    {
        private static readonly DriverTool instance = new DriverTool();

        public static DriverTool Instance() => instance;

        /// <summary>Runs the method and returns when it has finished.</summary>
        public bool ExecuteMethodFinish(MethodBase method)
        {
            Thread.Sleep(10);
            return true;
        }
    }
}
