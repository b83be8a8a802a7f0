// Stand-in for the robot driver's wait helper (DriverLibrary.DelayHelper).
using System.Threading;

namespace DriverLibrary
{
    public static class DelayHelper
    {
        public static void Delay(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }
}
