using System.Windows;

namespace DriverTest.UIView
{
    /// <summary>The message box with an OK button only.</summary>
    public static class MyMessageBox
    {
        public static void ShowOk(string message)
        {
            MessageBox.Show(message, Constants.tip_message, MessageBoxButton.OK);
        }
    }

    /// <summary>The message box of the user controls.</summary>
    public static class UcMessageBox
    {
        public static void Show(string message)
        {
            MessageBox.Show(message);
        }
    }

    /// <summary>Texts the calibration screens share.</summary>
    public static class Constants
    {
        public const string arm_choose = "Please choose an arm!";
        public const string tip_message = "Tip";
    }
}
