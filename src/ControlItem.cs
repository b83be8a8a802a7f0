/*
 * Holds an image path, a name, a description and a user control that together describe one
 * selectable item.
 */
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public class ControlItem
    {
        public string ImagePath { get; set; }
        public string Name { get; set; }
        public string Describe { get; set; }
        public UserControl MyControl { get; set; }

        /// <summary>
        /// Text properties start empty rather than null, while MyControl stays null until assigned.
        /// </summary>
        public ControlItem() {
            ImagePath = string.Empty;
            Name = string.Empty;
            Describe = string.Empty;
        }
    }
}
