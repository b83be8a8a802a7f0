// Stand-in for the robot driver's message table (DriverLib.Engine.ConstMessage): no file holds
// the texts, so a message gives its hidden form.
namespace DriverLib.Engine
{
    public static class ConstMessage
    {
        public static string Msg(int id)
        {
            return "Message " + id;
        }
    }
}
