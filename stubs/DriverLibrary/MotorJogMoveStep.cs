// Stand-in for the robot driver's jog step setting (DriverLibrary.MotorJogMoveStep): the step of
// one jog move, as text, per jog axis group.
namespace DriverLibrary
{
    public static class MotorJogMoveStep
    {
        public static string[] jogMove { get; } = { "1" };
    }
}
