/*
 * Wraps the WPF property grid with fixed defaults, so each instance shows all properties,
 * including attached and read-only ones, in a categorized layout with the search box hidden.
 */
using System.Windows;
using System.Windows.Media;
using WpfPropertyGrid = System.Windows.Controls.WpfPropertyGrid.PropertyGrid;

namespace DriverTest.UIView
{
    /// <summary>
    /// 二次封装PropertyGrid 简化合包工作量
    /// 可以直接使用 PropertyGrid 更方便合包操作
    /// </summary>
    public class HXPropertyGrid : WpfPropertyGrid
    {
        public HXPropertyGrid()
        {
            PropertyDisplayMode = System.Windows.Controls.WpfPropertyGrid.PropertyDisplayMode.All;
            ShowAttachedProperties = true;
            ShowReadOnlyProperties = true;
            // Drops and tab focus are turned off on the grid itself.
            AllowDrop = false;
            IsTabStop = false;
            PropertyFilterVisibility = Visibility.Collapsed;//禁止搜索
            // FindResource throws if the key is not found, and the cast yields null if the
            // resource is not a brush.
            ItemsForeground = FindResource("HXFontBrushLight") as Brush;
            Layout = new System.Windows.Controls.WpfPropertyGrid.Design.CategorizedLayout();
        }
    }
}
