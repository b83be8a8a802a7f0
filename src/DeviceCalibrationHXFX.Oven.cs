using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// The oven's door, gates, covers and carrier of the HXFX screen (the HXFX3 buttons): each
    /// command goes to the machine and its reading is shown.
    /// </summary>
    public partial class DeviceCalibrationHXFX
    {
        private Task ControlGate(int gate, int direction) => Task.Run(() => ShowOvenResult("烤箱门", MethodAction.Instance.ControlOvenPart("Gate", gate, direction)));

        private Task ControlCover(int cover, int direction) => Task.Run(() => ShowOvenResult("烤箱盖", MethodAction.Instance.ControlOvenPart("Cover", cover, direction)));

        private Task ControlHand(int hand, bool open) => Task.Run(() => ShowOvenResult("载盘托", MethodAction.Instance.ControlOvenPart("Hand", hand, open ? 1 : 0)));

        private Task ControlDoor() => ControlGate(0, MethodAction.Instance.GetOpenDirection("Gate", 0));

        private Task<int> GetCloseOpenDirection() => Task.FromResult(MethodAction.Instance.GetOpenDirection("Gate", 1));

        private Task<int> GetClose1OpenDirection() => Task.FromResult(MethodAction.Instance.GetOpenDirection("Cover", 0));

        private Task<int> GetCover2OpenDirection() => Task.FromResult(MethodAction.Instance.GetOpenDirection("Cover", 1));

        /// <summary>Reads the oven's temperature, after the delay given (ms).</summary>
        private async Task CheckTemp(int delay = 0)
        {
            await Task.Delay(delay);
            MessageBox_HX.ShowDialog($"烤箱温度：{MethodAction.Instance.OvenTemperature}", "温度", EMessageBoxButton_HX.OK);
        }

        private Task CheckCarrierTemp() => Task.Run(() => MessageBox_HX.ShowDialog($"载盘温度：{MethodAction.Instance.CarrierTemperature}", "温度", EMessageBoxButton_HX.OK));

        /// <summary>Moves the carrier to the position given, and shows where it is.</summary>
        private Task CheckCarrierPos(int position, int side) => Task.Run(() => ShowOvenResult("载盘位置" + MethodAction.Instance.CarrierPosition, MethodAction.Instance.MoveCarrier(position)));

        private Task ConfirmCarrierPos() => Task.Run(() => MessageBox_HX.ShowDialog($"载盘位置：{MethodAction.Instance.CarrierPosition}", "载盘", EMessageBoxButton_HX.OK));

        private static void ShowOvenResult(string part, HxResult result)
        {
            if (result.Result != ResultType.Pass)
            {
                MessageBox_HX.ShowDialog($"{part}：{result.AlarmInfo}", part, EMessageBoxButton_HX.OK);
            }
        }
    }

    /// <summary>
    /// The common-function panel; ValueIsVisibility follows its visibility and can be read from
    /// any thread.
    /// </summary>
    public class CommonFunctionPanel : StackPanel
    {
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty)
                ValueIsVisibility = Visibility;
        }

        public Visibility ValueIsVisibility { get; private set; } = Visibility.Visible;
    }
}
