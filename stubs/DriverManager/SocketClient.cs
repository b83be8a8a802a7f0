// Stand-in for the robot driver's task socket (DriverManager.SocketClient): the simulated task
// server carries out every command it is sent.
namespace DriverManager
{
    public class SocketClient
    {
        public static SocketClient Instance { get; } = new SocketClient();

        /// <summary>The last command sent.</summary>
        public string LastCommand { get; private set; }

        public bool SendCommand(string command, bool wait)
        {
            LastCommand = command;
            return true;
        }
    }
}
