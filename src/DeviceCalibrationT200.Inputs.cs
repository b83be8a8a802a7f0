using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>A whole-number input of a parameter page; text that is no number reads as 0.</summary>
    public class NumericInput : TextBox
    {
        public int Value
        {
            get { return int.TryParse(Text, out int value) ? value : 0; }
            set { Text = value.ToString(); }
        }
    }

    /// <summary>A box or rack position of a parameter page: its column X and its row Y.</summary>
    public class BoxPositionInput : StackPanel
    {
        private readonly NumericInput xInput = new NumericInput { Name = "X" };
        private readonly NumericInput yInput = new NumericInput { Name = "Y" };

        public BoxPositionInput()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(xInput);
            Children.Add(yInput);
        }

        public int X => xInput.Value;
        public int Y => yInput.Value;
    }

    /// <summary>The materials listed on a parameter page.</summary>
    public class MaterialList : ListBox
    {
        public List<FrameworkElement> All()
        {
            return Items.OfType<FrameworkElement>().ToList();
        }
    }

    /// <summary>
    /// Shows a parameter page in a dialog; the result is true when the user confirms it.
    /// </summary>
    public static class SamplingExpander
    {
        public static Task<bool?> ShowDialog(FrameworkElement page, string title)
        {
            var confirm = new Button { Content = "OK", IsDefault = true };
            var cancel = new Button { Content = "Cancel", IsCancel = true };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(confirm);
            buttons.Children.Add(cancel);
            var body = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            body.Children.Add(buttons);
            body.Children.Add(page);
            var window = new Window { Title = title, Content = body, SizeToContent = SizeToContent.WidthAndHeight, Owner = Application.Current?.MainWindow };
            confirm.Click += (sender, e) => window.DialogResult = true;
            bool? confirmed = window.ShowDialog();
            // The page leaves the dialog so that it can be shown again.
            body.Children.Remove(page);
            return Task.FromResult(confirmed);
        }
    }
}
