// Stand-in for the WPF property grid (System.Windows.Controls.WpfPropertyGrid, not served here): a
// small working grid that lists its SelectedObject's public properties (name or DisplayName, by
// Category), edits them, and raises PropertyValueChanged with the edited item.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows.Controls.WpfPropertyGrid
{
    public enum PropertyDisplayMode
    {
        All,
        Native,
    }

    /// <summary>One row of the grid: the property shown and its caption.</summary>
    public class PropertyItem
    {
        public PropertyItem(PropertyDescriptor descriptor)
        {
            Descriptor = descriptor;
        }

        public PropertyDescriptor Descriptor { get; }
        public string DisplayName => Descriptor.DisplayName;
    }

    public class PropertyValueChangedEventArgs : EventArgs
    {
        public PropertyValueChangedEventArgs(PropertyItem property, object oldValue)
        {
            Property = property;
            OldValue = oldValue;
        }

        public PropertyItem Property { get; }
        public object OldValue { get; }
    }

    public class PropertyGrid : ContentControl
    {
        private object selectedObject;
        private Brush itemsForeground;

        public event EventHandler<PropertyValueChangedEventArgs> PropertyValueChanged;

        public PropertyDisplayMode PropertyDisplayMode { get; set; }
        /// <summary>
        /// PropertyDisplayMode, ShowAttachedProperties and PropertyFilterVisibility are only stored
        /// here, and Rebuild never reads them, so setting them changes nothing in this stub. In the
        /// library grid they decide which properties are listed and whether the filter box is
        /// shown.
        /// </summary>
        public bool ShowAttachedProperties { get; set; }
        public bool ShowReadOnlyProperties { get; set; }
        public Visibility PropertyFilterVisibility { get; set; }
        public object Layout { get; set; }

        public Brush ItemsForeground
        {
            get => itemsForeground;
            set { itemsForeground = value; Rebuild(); }
        }

        public object SelectedObject
        {
            get => selectedObject;
            set { selectedObject = value; Rebuild(); }
        }

        private void Rebuild()
        {
            if (selectedObject == null)
            {
                Content = null;
                return;
            }
            Grid rows = new Grid();
            rows.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            rows.ColumnDefinitions.Add(new ColumnDefinition());
            var properties = TypeDescriptor.GetProperties(selectedObject).Cast<PropertyDescriptor>()
                .Where(p => p.IsBrowsable && (ShowReadOnlyProperties || !p.IsReadOnly));
            if (Layout is Design.CategorizedLayout)
            {
                properties = properties.OrderBy(p => p.Category);
            }
            string category = null;
            foreach (PropertyDescriptor descriptor in properties)
            {
                if (Layout is Design.CategorizedLayout && descriptor.Category != category)
                {
                    category = descriptor.Category;
                    AddRow(rows, new TextBlock { Text = category, FontWeight = FontWeights.Bold, Margin = new Thickness(2, 6, 2, 2) }, null);
                }
                TextBlock caption = new TextBlock { Text = descriptor.DisplayName, Margin = new Thickness(2), VerticalAlignment = VerticalAlignment.Center };
                if (itemsForeground != null)
                {
                    caption.Foreground = itemsForeground;
                }
                AddRow(rows, caption, CreateEditor(new PropertyItem(descriptor)));
            }
            Content = new ScrollViewer { Content = rows, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        private static void AddRow(Grid rows, UIElement caption, UIElement editor)
        {
            rows.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            int row = rows.RowDefinitions.Count - 1;
            Grid.SetRow(caption, row);
            rows.Children.Add(caption);
            if (editor == null)
            {
                Grid.SetColumnSpan(caption, 2);
                return;
            }
            Grid.SetRow(editor, row);
            Grid.SetColumn(editor, 1);
            rows.Children.Add(editor);
        }

        private UIElement CreateEditor(PropertyItem item)
        {
            PropertyDescriptor descriptor = item.Descriptor;
            object value = descriptor.GetValue(selectedObject);
            Type type = descriptor.PropertyType;
            if (type == typeof(bool))
            {
                CheckBox check = new CheckBox { IsChecked = (bool)value, IsEnabled = !descriptor.IsReadOnly, Margin = new Thickness(2) };
                check.Click += (s, e) => Commit(item, check.IsChecked == true);
                return check;
            }
            if (type.IsEnum)
            {
                ComboBox combo = new ComboBox { ItemsSource = Enum.GetValues(type), SelectedItem = value, IsEnabled = !descriptor.IsReadOnly, Margin = new Thickness(2) };
                combo.SelectionChanged += (s, e) => Commit(item, combo.SelectedItem);
                return combo;
            }
            TextBox box = new TextBox { Text = ToText(value), IsReadOnly = descriptor.IsReadOnly, Margin = new Thickness(2) };
            if (!descriptor.IsReadOnly)
            {
                box.LostFocus += (s, e) => CommitText(item, box);
                box.KeyDown += (s, e) => { if (e.Key == Key.Enter) CommitText(item, box); };
            }
            return box;
        }

        private void CommitText(PropertyItem item, TextBox box)
        {
            object value;
            try
            {
                value = FromText(box.Text, item.Descriptor.PropertyType);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is NotSupportedException || ex is ArgumentException)
            {
                box.Text = ToText(item.Descriptor.GetValue(selectedObject));
                return;
            }
            Commit(item, value);
        }

        private void Commit(PropertyItem item, object value)
        {
            object oldValue = item.Descriptor.GetValue(selectedObject);
            if (Equals(ToText(oldValue), ToText(value)))
            {
                return;
            }
            item.Descriptor.SetValue(selectedObject, value);
            PropertyValueChanged?.Invoke(this, new PropertyValueChangedEventArgs(item, oldValue));
        }

        /// <summary>Arrays and lists show as their items separated by commas.</summary>
        private static string ToText(object value)
        {
            if (value is string text)
            {
                return text;
            }
            if (value is IEnumerable items)
            {
                return string.Join(",", items.Cast<object>().Select(i => Convert.ToString(i, CultureInfo.InvariantCulture)));
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object FromText(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                string[] parts = text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                Array array = Array.CreateInstance(element, parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    array.SetValue(FromText(parts[i].Trim(), element), i);
                }
                return array;
            }
            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, text);
        }
    

    
}
}

namespace System.Windows.Controls.WpfPropertyGrid.Design
{
    /// <summary>Shows the properties grouped under their Category.</summary>
    public class CategorizedLayout
    {
    }
}
