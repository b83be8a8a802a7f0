using System.Windows;

namespace DriverTest.UIView
{
    public partial class App : Application
    {
    }
}
