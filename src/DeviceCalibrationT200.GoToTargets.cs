/*
 * Three click handlers of a WPF calibration control that send motion jobs to a driver engine
 * without blocking the UI thread. btnGoT_Click parses a destination into a GrabJob and runs its
 * Execute on a worker thread. btnGoS_Click and btnGoW_Click each parse an X/Y position, ask the
 * operator to confirm, and build a per-channel parameter object (coating or tip unloading). They
 * pass it to GetEnv().CallFunction on a worker thread while a 5-second DispatcherTimer raises
 * TestSend_Byte_Cyc. Each then pauses and relabels its button; the btnGoS_State and btnGoW_State
 * flags gate re-entry.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DriverLib.Engine;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        private async void btnGoT_Click(object sender, RoutedEventArgs e)
        {
            // Empty text is caught here; non-numeric text is caught by the TryParse below, which
            // shows the same message.
            if (tbGrabRDestPos.Text.Length <= 0)
            {
                MessageBox.Show("请在表格中填入目标行");
                return;
            }

            GrabJob i = new GrabJob();
            i.Owner = this;
            i.PositionFailed = false;
            if (!float.TryParse(tbGrabRDestPos.Text, out float destPos))
            {
                MessageBox.Show("请在表格中填入目标行");
                return;
            }
            i.DestPos = destPos;

            // The job runs on a worker thread, so the UI stays responsive while Execute runs. Only
            // a failed job reports the driver error.
            if (!await Task.Factory.StartNew<bool>(i.Execute))
                MessageBox.Show("驱动异常退出" + (i.PositionFailed ? "无法实现精确定位，请检查原始单元格的行数与列数是否和表格相符合" : "不能正确初始化DD"));
        }

        private async void btnGoS_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set false just before the confirmation and true only after the motion
            // finishes. Once a run completes, every later click returns at this line.
            if (btnGoS_State) return;
            //正在执行命令
            if (tbAdspPos_X.Text.Length <= 0)
            {
                MessageBox.Show("请在表格中填入目标行");
                return;
            }
            float fAdspPos_X;
            float fAdspPos_Y;

            // Parsing uses the current culture; text that is not a number stops here.
            if (!float.TryParse(tbAdspPos_X.Text, out fAdspPos_X) || !float.TryParse(tbAdspPos_Y.Text, out fAdspPos_Y))
            {
                MessageBox.Show("请在表格中填入目标行");
                return;
            }



            // Only the X text is checked for emptiness; an empty Y text fails the TryParse above
            // instead.
            btnGoS_State = false;
            MessageBoxResult MsgBoxRes = MessageBox.Show("马上开始执行动作, 请人工确认安全告知是否需要开始", "动作确认", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (MsgBoxRes != MessageBoxResult.Yes)
                return;
            
            btnGoS.Content = "取样中";

            CoatingMParamWH i = new CoatingMParamWH();
            // The timer is local and started only after the operator confirms. Because the awaits
            // free the UI thread, its Tick can run during the engine call.
            DispatcherTimer _timer_seedtxtBox;
            //启动定时器
            _timer_seedtxtBox = new DispatcherTimer();
            _timer_seedtxtBox.Interval = new TimeSpan(0, 0, 5); //间隔5秒钟
            _timer_seedtxtBox.Tick += new EventHandler(TestSend_Byte_Cyc);
            _timer_seedtxtBox.Start();

            await Task.Factory.StartNew(() =>
            {
                // The parameter object is filled inside the worker lambda; the parsed X/Y values
                // are captured from the handler.
                i.armId = m_pArm;
                i.channelCount = pipeAndSlave.Count;
                i.coatingShape = 1;
                i.xAxisVal = fAdspPos_X;
                i.yAxisVal = fAdspPos_Y;
                // Each per-channel array has one slot per pipeAndSlave entry. With 4 entries,
                // zAxis is [30,30,30,30], zChAxisVal is [-3,-3,-3,-3], and channelId holds the
                // four Key values in list order.
                float[] zAxis = new float[i.channelCount];
                for (int i2 = 0; i2 < i.channelCount; i2++)
                {
                    zAxis[i2] = 30f;
                }
                i.zAxisVal = zAxis; 
                float[] zChAxisVal = new float[i.channelCount];
                for (int i2 = 0; i2 < i.channelCount; i2++)
                {
                    zChAxisVal[i2] = -3f;
                }

                i.zChAxisVal = zChAxisVal;
                int[] channelId = new int[i.channelCount];
                for (int i2 = 0; i2 < i.channelCount; i2++)
                {
                    channelId[i2] = pipeAndSlave[i2].Key;
                }
                i.channelId = channelId;
                i.basezAxisVal = 50f;
                i.rangeVal = 2f;
                i.coatingSpeed = 100f;

                // The call's result is not inspected here; any error is written by reference into
                // DriverOp.lastError.
                GetEnv().CallFunction(ref DriverLib.Tools.DriverOp.lastError, m_pArm, m_pSlave, EngineInterfaceDefine.CMD_COATING_MODULE, i);
            });
            // Here the timer stops as soon as the engine call returns, before the 2-second pause.
            _timer_seedtxtBox.Stop();

            await Task.Factory.StartNew(() =>
            {
                // The pause sleeps a worker thread, so the button label changes only after the
                // delay without freezing the UI.
                System.Threading.Thread.Sleep(2000);
            });

            btnGoS.Content = "运动完成";

            btnGoS_State = true;

        }

        private async void btnGoW_Click(object sender, RoutedEventArgs e)
        {
            if (btnGoW_State) return;
            //正在执行命令
            if (tbUnloadTipsPos_X.Text.Length <= 0)
            {
                MessageBox.Show("请在表格中填入目标行");
                return;
            }
            float fAdspPos_X;
            float fAdspPos_Y;

            if (!float.TryParse(tbUnloadTipsPos_X.Text, out fAdspPos_X) || !float.TryParse(tbUnloadTipsPos_Y.Text, out fAdspPos_Y))
            {
                MessageBox.Show("请在表格中填入目标行");
                return;
            }

            // Unlike btnGoS, this timer starts before the confirmation, so it is stopped on the
            // decline path below.
            DispatcherTimer _timer_seedtxtBox;
            //启动定时器
            _timer_seedtxtBox = new DispatcherTimer();
            _timer_seedtxtBox.Interval = new TimeSpan(0, 0, 5); //间隔5秒钟
            _timer_seedtxtBox.Tick += new EventHandler(TestSend_Byte_Cyc);
            _timer_seedtxtBox.Start();


            btnGoW_State = false;
            MessageBoxResult MsgBoxRes = MessageBox.Show("马上开始执行动作, 请人工确认安全告知是否需要开始", "动作确认", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (MsgBoxRes != MessageBoxResult.Yes)
            {
                _timer_seedtxtBox.Stop();
                return;
            }
            btnGoW.Content = "撤枪头";

            UnloadTipsMParamWH unloadTipsMParamWH = new UnloadTipsMParamWH();
            

             await Task.Factory.StartNew(() =>
            {
                unloadTipsMParamWH.armId = m_pArm;
                unloadTipsMParamWH.channelCount = pipeAndSlave.Count;
                unloadTipsMParamWH.xAxisVal = fAdspPos_X;
                unloadTipsMParamWH.yAxisVal = fAdspPos_Y;

                // All channels get a Z of 75 and the base Z is 80, with channel ids taken from
                // pipeAndSlave keys in order.
                float[] zAxis = new float[unloadTipsMParamWH.channelCount];
                for (int i2 = 0; i2 < unloadTipsMParamWH.channelCount; i2++)
                {
                    zAxis[i2] = 75f;
                }
                unloadTipsMParamWH.zAxisVal = zAxis; 

                int[] channelId = new int[unloadTipsMParamWH.channelCount];
                for (int i2 = 0; i2 < unloadTipsMParamWH.channelCount; i2++)
                {
                    channelId[i2] = pipeAndSlave[i2].Key;
                }
                unloadTipsMParamWH.channelId = channelId;
                unloadTipsMParamWH.basezAxisVal = 80f;
                GetEnv().CallFunction(ref DriverLib.Tools.DriverOp.lastError, m_pArm, m_pSlave, EngineInterfaceDefine.CMD_UNLOAD_TIPS_MODULE, unloadTipsMParamWH);
            });

            await Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(2500);
            });

            // Here the timer keeps ticking through the 2.5-second pause and stops only afterwards.
            _timer_seedtxtBox.Stop();

            btnGoW.Content = "运动完成";

            btnGoW_State = true;
        }
    }
}
