// Stand-in for the robot driver's shared texts (DriverLibrary.Constraint): a hidden string that no
// file holds reads "Message " and its name.
namespace DriverLibrary
{
    public static class Constraint
    {
        public static string HINT => "Message " + nameof(HINT);
    }
}
