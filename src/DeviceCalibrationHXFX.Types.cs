using System;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>The tip tests of the HXFX screen, in the order of the TipTestType list.</summary>
    public enum TipTestType
    {
        jack,
        pickup,
        clean,
        move_tip_to_rack
    }

    /// <summary>A class and method named by a method URI.</summary>
    public class MethodCall
    {
        public string ClassName { get; set; }
        public string MethodName { get; set; }
    }

    /// <summary>Message boxes that return the button pressed.</summary>
    public static class NewMessageBox
    {
        public enum MessageBoxButton { OK, YesNo }

        public static MessageBoxResult Show(string message, string title = "", MessageBoxButton button = MessageBoxButton.OK)
        {
            return MessageBox.Show(message, title, button == MessageBoxButton.YesNo ? System.Windows.MessageBoxButton.YesNo : System.Windows.MessageBoxButton.OK);
        }

        public static MessageBoxResult ShowOkCancel(string message, string title)
        {
            return MessageBox.Show(message, title, System.Windows.MessageBoxButton.OKCancel);
        }
    }

    /// <summary>A message shown while an action waits.</summary>
    public static class MessageBoxWindow
    {
        public static void ShowMessageBoxWithWaitSeconds(string message)
        {
            MessageBox.Show(message);
        }
    }

    /// <summary>The window that draws the plate bed's tips.</summary>
    public class CanvasTipWindows : Window
    {
        public CanvasTipWindows()
        {
            Title = "CanvasTip";
            Width = 600;
            Height = 400;
            Content = new Canvas();
        }

        public static void ShowWindow(DependencyObject owner)
        {
            CanvasTipWindows window = new CanvasTipWindows { Owner = Window.GetWindow(owner) };
            window.Show();
        }
    }
}
