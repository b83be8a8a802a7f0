using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;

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

    /// <summary>One plate row of the verification list.</summary>
    public class PlateWorkStatus
    {
        public int Index { get; set; }
        public override string ToString() => Index.ToString();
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

    /// <summary>An error message box.</summary>
    public static class XMessageBox
    {
        public static void ShowError(string message)
        {
            MessageBox.Show(message, "Error", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// The saved calibration data: read from CalibrationData.json beside the program.
    /// </summary>
    public static class DataAccess
    {
        public class VerificationInfo
        {
            public ObservableCollection<PlateWorkStatus> ListPlateResult { get; set; } = new ObservableCollection<PlateWorkStatus>();
            public string ResearchReport { get; set; }
            public List<string> ListBebelish { get; set; } = new List<string>();
            public string ResultByTen { get; set; }
        }

        public class CalibrationInfo
        {
            public VerificationInfo verificationInfo { get; set; } = new VerificationInfo();
        }

        public static string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalibrationData.json");

        public static CalibrationInfo calibrationInfo = new CalibrationInfo();

        /// <summary>Reads the saved data; false when there is none or it cannot be read.</summary>
        public static bool LoadCalibrationData()
        {
            if (!File.Exists(FilePath))
            {
                return false;
            }
            try
            {
                CalibrationInfo info = JsonConvert.DeserializeObject<CalibrationInfo>(File.ReadAllText(FilePath));
                if (info == null || info.verificationInfo == null)
                {
                    return false;
                }
                calibrationInfo = info;
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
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
