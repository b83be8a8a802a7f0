// Stand-in for the robot driver's task socket (DriverManager.SocketClient): the simulated task
// server carries out every command it is sent.
namespace DriverManager
{
    public class SocketClient
    {
        public static SocketClient Instance { get; } = new SocketClient();

        public bool SendCommand(string command, bool wait) => true;
    }
}
