using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// The devices an auto calibration of the X9 screen can run for; the one clicked is
    /// SelecDeviceName. A Border, not a content control, so the view's builder keeps the list.
    /// </summary>
    public class DeviceList : Border
    {
        private readonly ListBox devices = new ListBox
        {
            ItemsSource = new[]
            {
                "ALUX3L", "ALUX9S", "StartButton", "BeginButton", "FBrotateButton", "FBpress", "FBgetwaste", "TransportControlX9",
                "TransportControlX280", "LoadTipsWH", "ChoicHotWellWH", "AspirateWH", "UnloadTipsWH", "motrix",
            },
        };

        public DeviceList()
        {
            Child = devices;
        }

        public string SelecDeviceName => devices.SelectedItem as string;
    }

    /// <summary>
    /// The X, Y, Z and base Z a transport calibration of the X9 screen moves to.
    /// </summary>
    public class XYZDevicePosition : StackPanel
    {
        public readonly TextBox xvalue;
        public readonly TextBox yvalue;
        public readonly TextBox zvalue;
        public readonly TextBox zvalue_base;

        public XYZDevicePosition()
        {
            xvalue = ViewBuilder.AddElement<TextBox>(this, "xvalue");
            yvalue = ViewBuilder.AddElement<TextBox>(this, "yvalue");
            zvalue = ViewBuilder.AddElement<TextBox>(this, "zvalue");
            zvalue_base = ViewBuilder.AddElement<TextBox>(this, "zvalue_base");
        }
    }

    /// <summary>
    /// The gripper's angle, squeeze, spread and speed of a transport calibration of the X9 screen.
    /// </summary>
    public class GripperAxisValues : StackPanel
    {
        public readonly TextBox AngleValue;
        public readonly TextBox SqueezeValue;
        public readonly TextBox SpreadValue;
        public readonly TextBox GripSpeed;

        public GripperAxisValues()
        {
            AngleValue = ViewBuilder.AddElement<TextBox>(this, "AngleValue");
            SqueezeValue = ViewBuilder.AddElement<TextBox>(this, "SqueezeValue");
            SpreadValue = ViewBuilder.AddElement<TextBox>(this, "SpreadValue");
            GripSpeed = ViewBuilder.AddElement<TextBox>(this, "GripSpeed");
        }
    }
}
