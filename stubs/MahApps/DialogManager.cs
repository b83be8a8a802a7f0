// Stand-in for MahApps.Metro's dialogs (MahApps.Metro.Controls.Dialogs; the package is not served
// here): a modal message over a MetroWindow that returns the button pressed.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
    }

    public enum MessageDialogResult
    {
        Canceled = -1,
        Affirmative = 1,
    }

    public static class DialogManager
    {
        /// <summary>
        /// The style argument is ignored: this stub always shows only an OK button and returns
        /// Affirmative or Canceled, unlike MahApps, which picks the dialog's buttons from the
        /// style.
        /// </summary>
        public static MessageDialogResult ShowModalMessageExternal(MetroWindow window, string title, string message, MessageDialogStyle style = MessageDialogStyle.Affirmative)
        {
            MessageDialogResult result = MessageDialogResult.Canceled;
            Window dialog = new Window
            {
                Title = title,
                Owner = window,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ResizeMode = ResizeMode.NoResize,
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button ok = new Button { Content = "OK", MinWidth = 80, Margin = new Thickness(5), IsDefault = true };
            ok.Click += (s, e) => { result = MessageDialogResult.Affirmative; dialog.Close(); };
            buttons.Children.Add(ok);
            StackPanel body = new StackPanel { Margin = new Thickness(10) };
            body.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 480, Margin = new Thickness(5) });
            body.Children.Add(buttons);
            dialog.Content = body;
            dialog.ShowDialog();
            return result;
        }
    }
}
