/*
 * Keeps the debugging screens' prompt strings as constants and adds an extension that opens a
 * message box over the window containing an element.
 */
using System.Windows;

namespace DriverTest.UIView.DevDebugger
{
    /// <summary>The prompts of the debugging screens.</summary>
    public static class PromptText
    {
        public static class DebugPrompt
        {
            public const string user_title1 = "提示";
            public const string PleaseSelectAManipulator = "请选择需校准机械手。";
            public const string PleaseSelectAPlateCalibrationPoint = "请选择需校准的板架。";
            public const string PleaseSelectAreaNumber = "请选择当前模组的子板Sx。";
            public const string pleaseSelectDebugType = "是否确定保存!";
        }
    }

    public static class MessageBoxExtensions
    {
        /// <summary>Shows a message over the element's window and gives back the button pressed.</summary>
        public static MessageBoxResult ShowMessageBox(this FrameworkElement owner, string title, string message, MessageBoxButton button = MessageBoxButton.OK)
        {
            Window window = Window.GetWindow(owner);
            // GetWindow gives null when the element is in no window yet, and the box is then shown
            // unowned; otherwise it is owned by that window so it opens over it.
            return window == null ? MessageBox.Show(message, title, button) : MessageBox.Show(window, message, title, button);
        }
    }
}
