using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// Message boxes shown by message key. No file holds the keys' texts, so a key shows as
    /// "Message " and the key.
    /// </summary>
    public static class ChildWindow
    {
        public static void MessageBoxX(string key)
        {
            Application.Current.Dispatcher.Invoke(() => MessageBox.Show("Message " + key));
        }
    }

    /// <summary>
    /// A log of the screen's actions, one line a message, in RecordsLogs beside the program.
    /// </summary>
    public class UiLogger
    {
        public void WriteUiLog(string message)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RecordsLogs");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "UiLog.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }

    /// <summary>
    /// A text box that reads and writes a number.
    /// </summary>
    public class NumericUpDown : TextBox
    {
        public double Value
        {
            get { return double.TryParse(Text, out double value) ? value : 0d; }
            set { Text = value.ToString(); }
        }
    }

    /// <summary>
    /// A list of which several items can be chosen.
    /// </summary>
    public class MultiSelectComboBox : ListBox
    {
        public MultiSelectComboBox()
        {
            SelectionMode = SelectionMode.Multiple;
        }

        public IList SelectedValues => SelectedItems;

        public IEnumerable<int> getSelectedValues()
        {
            return SelectedItems.Cast<int>();
        }
    }

    /// <summary>
    /// The list of messages the screen reports, each with its kind.
    /// </summary>
    public class PromptInfo : ListBox
    {
        public void AddMessage(string message, LogLevel level)
        {
            Dispatcher.Invoke(() => Items.Add(level + ": " + message));
        }
    }

    /// <summary>
    /// The network panel: shows the screen's messages.
    /// </summary>
    public class ControlNetwork : StackPanel
    {
        public ControlNetwork()
        {
            Children.Add(PromptInfo);
        }

        public PromptInfo PromptInfo { get; } = new PromptInfo();
    }

    /// <summary>
    /// Reads of the view's inputs and small collection and text tests.
    /// </summary>
    public static class DeviceCalibrationExtensions
    {
        /// <summary>The text typed in the box, without surrounding blanks.</summary>
        public static string R_Value(this TextBox textBox)
        {
            return textBox.Text.Trim();
        }

        /// <summary>The index of the chosen item; -1 when none is chosen.</summary>
        public static int Value(this Selector selector)
        {
            return selector.SelectedIndex;
        }

        public static bool IsEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }
    }
}

namespace DriverTest.UIView.Properties
{
    /// <summary>
    /// The screen's texts. No file holds them, so each reads "Message " and its name.
    /// </summary>
    public class Resources
    {
        public static Resources Instance { get; } = new Resources();

        public string 校准成功 => "Message 校准成功";
        public string 校准失败 => "Message 校准失败";
        public string 提示 => "Message 提示";
        public string 取消 => "Message 取消";
        public string 是否确认取消选料 => "Message 是否确认取消选料";
        public string 选料完成 => "Message 选料完成";
        public string 选料失败 => "Message 选料失败";
        public string 取料参数有空值 => "Message 取料参数有空值";
        public string 取料参数 => "Message 取料参数";
        public string 写入成功 => "Message 写入成功";
        public string 写入失败 => "Message 写入失败";
    }
}

namespace DriverTest.Utils
{
    /// <summary>
    /// A short notice that does not stop the caller.
    /// </summary>
    public static class ToastMax
    {
        public static void ShowMessageTips(string message)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() => MessageBox.Show(message)));
        }
    }
}

namespace DriverTest.DataManager
{
    /// <summary>
    /// The equipment's settings: the version of its calibration screen (2 uses the WH
    /// parameter sets, the ones this screen's tip jobs send).
    /// </summary>
    public static class Equipment
    {
        public static int DCVersion { get; set; } = 2;
    }
}
