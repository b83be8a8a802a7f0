// Stand-in for the robot driver's controller kinds (DriverLib.Engine): the ids the engine lists
// its controllers by.
namespace DriverLib.Engine
{
    public enum AxesType
    {
        CP, SP, SG, GM,
    }

    public class AxesId
    {
        public int Id { get; set; }
        public int IocId { get; set; }
    }
}
