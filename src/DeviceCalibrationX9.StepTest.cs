using DriverLib.Engine;

using DriverLibrary;

using DriverManager;


using System.Threading;

using System.Threading.Tasks;

using System.Windows;

using System.Windows.Controls;

namespace DriverTest.UIView

{
    public partial class DeviceCalibrationX9 : UserControl

    {

        private async void StepTest_Click(object e, RoutedEventArgs o)

        {

            // Runs 200 steps on the UI thread with 1 s and 3 s pauses alternating; the pauses are
            // awaited, so the window stays responsive for about 200 × 2 s = 400 s until the loop ends;
            // the button stays disabled until then.
            ((UIElement)e).IsEnabled = false;
            for (int i = 0; i < 200; i++)

            {

                if (i % 2 == 0)

                {

                    wkfGRk1wBP.Step("30", 0f, 100, true);

                    await Task.Delay(1000);

                }

                else

                {
                    wkfGRk1wBP.Step("30", 0f, 100, true);

                    await Task.Delay(3000);

                }

            }

            ((UIElement)e).IsEnabled = true;

        }

        private void OpenMethodWindow_Click(object e, RoutedEventArgs o)

        {

            // Show is modeless, so each click opens another method window.
            MethodWindow expWindow = new MethodWindow();

            expWindow.Show();

        }

    }

}
