using DriverLib.Engine;

using DriverLibrary;

using DriverManager;


using System.Threading;

using System.Windows;

using System.Windows.Controls;

namespace DriverTest.UIView

{
    public partial class DeviceCalibrationX9 : UserControl

    {

        private void StepTest_Click(object e, RoutedEventArgs o)

        {

            // Runs 200 steps on the UI thread with 1 s and 3 s pauses alternating, so the window
            // stays frozen for about 200 × 2 s = 400 s until the loop ends.
            for (int i = 0; i < 200; i++)

            {

                if (i % 2 == 0)

                {

                    wkfGRk1wBP.Step("30", 0f, 100, true);

                    Thread.Sleep(1000);

                }

                else

                {
                    wkfGRk1wBP.Step("30", 0f, 100, true);

                    Thread.Sleep(3000);

                }

            }

        }

        private void OpenMethodWindow_Click(object e, RoutedEventArgs o)

        {

            // Show is modeless, so each click opens another method window.
            MethodWindow expWindow = new MethodWindow();

            expWindow.Show();

        }

    }

}
