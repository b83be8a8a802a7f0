// Stand-in for the robot driver's input bit state (DriverLibrary.InputBitType): a sensor on or off.
namespace DriverLibrary
{
    public enum InputBitType
    {
        OFF,
        ON,
    }
}
