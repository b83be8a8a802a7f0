// Stand-in for the robot driver's shared values (DriverLibrary): the name of the head that moves
// in X and Y (on the simulated machine, the one head the screens list, "全部") and the result of an
// operation.
namespace DriverLibrary.Common
{
    public static class CommonConst
    {
        public const string XY = "全部";
    }
}

namespace DriverLibrary.Model
{
    public class OperationResult
    {
        public bool Result { get; set; }
        public string Message { get; set; }
    }
}
