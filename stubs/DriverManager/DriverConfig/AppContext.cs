// Stand-in for the driver's application context (DriverManager.DriverConfig.AppContext): the
// folder its configuration is read from, the program's own folder.
namespace DriverManager.DriverConfig
{
    public class AppContext
    {
        public static AppContext Default { get; } = new AppContext();

        public string ReadPath { get; set; } = System.AppDomain.CurrentDomain.BaseDirectory;
    }
}
