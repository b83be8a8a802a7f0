// Stand-in for the robot driver's operation result (DriverLibrary.Model.OperationResult).
namespace DriverLibrary.Model
{
    public class OperationResult
    {
        public bool Result { get; set; }
        public string Message { get; set; }
    }
}
