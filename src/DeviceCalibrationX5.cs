/*
 * Handles two combo box selection events: picking a region entry writes its key into the selected
 * PositionCoord's Region, and picking a position redraws the plate image at a size chosen from
 * that Region.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX5 : UserControl,IComponentConnector
    {
        /// <summary>
        /// Tags the newly selected position with the key of the selected region entry. A cleared
        /// selection changes nothing.
        /// </summary>
        public void RegionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
                return;
            ((PositionCoord)e.AddedItems[0]).Region = ((KeyValuePair<string, ObservableCollection<PositionCoord>>)((ComboBox)sender).SelectedItem).Key;
        }

        /// <summary>
        /// Only the two Region strings tested below cause a redraw; any other value leaves the
        /// image unchanged.
        /// </summary>
        public void PositionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
                return;
            // The cast comes before the multiplication, so this draws at 900 by 700.
            if ((string)((PositionCoord)e.AddedItems[0]).Region == "32格120孔板")
                DrawPlateImage((int)450f * 2, (int)350f * 2);
            // The sizes come from 360 and 250, each tripled, giving 1080 by 750.
            if ((string)((PositionCoord)e.AddedItems[0]).Region == "24格200ml孔板")
                DrawPlateImage((int)360f * 3, (int)250f * 3);
        }
    }
}
