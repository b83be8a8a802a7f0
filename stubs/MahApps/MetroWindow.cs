// Stand-in for MahApps.Metro's MetroWindow (the package is not served here): a plain WPF window
// that the program's windows derive from, reachable through MahApps' XAML namespace.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
