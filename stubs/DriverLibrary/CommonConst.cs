// Stand-in for the robot driver's shared values (DriverLibrary): the name of the XY head and the
// result of an operation.
namespace DriverLibrary.Common
{
    public static class CommonConst
    {
        public const string XY = "XY";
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
