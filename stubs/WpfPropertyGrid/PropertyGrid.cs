// Stand-in for the WPF property grid (System.Windows.Controls.WpfPropertyGrid.PropertyGrid, not
// served here): lists the public properties of its SelectedObject, each with a box that shows the
// value and writes an edited value back.
using System;
using System.ComponentModel;
using System.Windows.Data;

namespace System.Windows.Controls.WpfPropertyGrid
{
    public class PropertyGrid : ContentControl
    {
        private object selectedObject;

        public object SelectedObject
        {
            get => selectedObject;
            set
            {
                selectedObject = value;
                var rows = new StackPanel();
                if (value != null)
                {
                    foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(value))
                    {
                        var row = new DockPanel();
                        row.Children.Add(new TextBlock { Text = property.Name, MinWidth = 120 });
                        var box = new TextBox { IsReadOnly = property.IsReadOnly };
                        box.SetBinding(TextBox.TextProperty, new Binding(property.Name) { Source = value, Mode = property.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay });
                        row.Children.Add(box);
                        rows.Children.Add(row);
                    }
                }
                Content = rows;
            }
        }
    }
}
