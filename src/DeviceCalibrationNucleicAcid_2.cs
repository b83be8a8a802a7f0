/*
 * Button handlers in this calibration control drive arm 0 through the native driver engine, either
 * to move to the tip gripping and unloading positions or to grip, load, unload and drop tips. Each
 * handler fills a parameter object with fixed coordinates, mostly Z 96 on channels 0, 1 and 2,
 * then reads the shared handle from DriverEngine.Instance.Engine and passes both to one TestAPI
 * call. It reports the result in a message box or the log. Most handlers do this inside
 * Task.Factory.StartNew, and the task is never awaited. btnGetDeviceData_Click and
 * Button_Click_SetSystemCapacity run on the UI thread. The device-data handler copies work and
 * taught axes into text boxes, the shared DataModelView teaching flags and signalList marks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CrystalDemo.ViewModels;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {

        /// <summary>
        /// Asks AutomationTestGripTipsPosition to move arm 0 to its tip gripping position. The
        /// click returns as soon as the task is queued, so the message box appears later, from the
        /// task.
        /// </summary>
        private async void Button_Click_EnterGrabTipPosition(object sender, RoutedEventArgs e)
        {
            // The returned Task is discarded, so the handler neither waits for the motion call nor
            // sees its outcome.
            Task.Factory.StartNew( () =>
            {
                UnloadTipsMParamWH loadTipsMParam = new UnloadTipsMParamWH();

                loadTipsMParam.armId = 0;
                loadTipsMParam.channelCount = 8;

                // Three Z values, all 96, the same length as the three channel ids 0, 1 and 2 set
                // below.
                float[] array = new float[3] { 96f, 96, 96 };
                loadTipsMParam.zAxisVal = array;
                int[] iArray = new int[3] { 0, 1, 2 };
                loadTipsMParam.channelId = iArray;
                // The base Z is the same 96 used for every channel, so the arm is not asked to
                // change height between base and channels.
                loadTipsMParam.basezAxisVal = 96f;
                // Every TestAPI call in this control takes the handle held by the DriverEngine
                // singleton. The assertion states that the handle must be non-zero before it is
                // passed.
                DebugHelper.Assert(DriverEngine.Instance.Engine != IntPtr.Zero);
                IntPtr ptr = DriverEngine.Instance.Engine;
                bool ret = TestAPI.AutomationTestGripTipsPosition(ptr, loadTipsMParam);
                // True selects the success message and false the failure message. Neither message
                // blocks the UI thread, because both are shown from the task.
                if (ret) 
                {
                    MessageBox.Show("Enter the pipette replacing tip position successfully!");
                }
                else
                {
                    MessageBox.Show("Failed to enter the pipette replacing tip position!");
                }
            });
        }
        /// <summary>
        /// Grips tips with the grip transport parameters at X 11000, Y 2000 and Z 96, with angle 0
        /// and speed 100. Only a true result is reported, so a failed grip shows nothing.
        /// </summary>
        private async void Button_Click_GripTipTest(object sender, RoutedEventArgs e)
        {
            // ret is declared outside the lambda and assigned inside it, so it becomes a captured
            // variable. Only the lambda reads it.
            bool ret;
            Task.Factory.StartNew(() =>
            {

                GripTransportMParam gripTransportMParam = new GripTransportMParam(0);

                gripTransportMParam.gripState = 1;
                gripTransportMParam.xAxisVal = 11000;
                gripTransportMParam.yAxisVal = 2000;
                gripTransportMParam.zAxisVal = 96;
                gripTransportMParam.basezAxisVal = 96;
                gripTransportMParam.angleVal = 0;
                // Squeeze and spread are the only fractional values in this setup. The other grip
                // values are whole numbers.
                gripTransportMParam.squeezeVal = 30.5f;
                gripTransportMParam.spreadVal = 44.5f;
        
                gripTransportMParam.gripSpeed = 100;

                DebugHelper.Assert(DriverEngine.Instance.Engine != IntPtr.Zero);
                IntPtr ptr = DriverEngine.Instance.Engine;
                ret = TestAPI.AutomationTestGripTips(ptr, gripTransportMParam);
                if (ret)
                {
                    MessageBox.Show("Successfully allocated Tips!");
                }

            });

        }


        /// <summary>
        /// Builds the same object as Button_Click_EnterGrabTipPosition but calls
        /// AutomationTestUnloadTipsReady. X and Y are never assigned, so they keep whatever the new
        /// UnloadTipsMParamWH holds.
        /// </summary>
        private async void Button_Click_EnterGrabTipDropPosition(object sender, RoutedEventArgs e)
        {
            Task.Factory.StartNew( () =>
            {               
                UnloadTipsMParamWH loadTipsMParam = new UnloadTipsMParamWH();

                loadTipsMParam.armId = 0;
                loadTipsMParam.channelCount = 8;

                float[] array = new float[3] { 96f, 96, 96 };
                loadTipsMParam.zAxisVal = array;
                int[] iArray = new int[3] { 0, 1, 2 };
                loadTipsMParam.channelId = iArray;
                loadTipsMParam.basezAxisVal = 96f;
                DebugHelper.Assert(DriverEngine.Instance.Engine != IntPtr.Zero);
                IntPtr ptr = DriverEngine.Instance.Engine;
                bool ret = TestAPI.AutomationTestUnloadTipsReady(ptr, loadTipsMParam);
                if (ret)
                {
                    MessageBox.Show("Enter the pipette unloading position!");
                }
                else
                {
                    MessageBox.Show("Failed to enter the pipette unloading position!");
                }
            });  
        }
        /// <summary>
        /// Drops tips at the fixed point X 12280, Y 12800, with channelCount 1 and the same three Z
        /// values and channel ids. As in the grip test, only success is reported.
        /// </summary>
        private async void Button_Click_GripTipDropTest(object sender, RoutedEventArgs e)
        {
            bool ret;
            Task.Factory.StartNew(() =>
            {
                UnloadTipsMParamWH loadTipsMParam = new UnloadTipsMParamWH();

                loadTipsMParam.armId = 0;
                loadTipsMParam.channelCount = 1;

                float[] array = new float[3] { 96f, 96, 96 };
                loadTipsMParam.zAxisVal = array;
                int[] iArray = new int[3] { 0, 1, 2};
                loadTipsMParam.channelId = iArray;
                loadTipsMParam.basezAxisVal = 96;
                // This drop point is a fixed coordinate. Button_Click_UnloadTip instead reads the
                // BigHoleR middle coordinate at run time.
                loadTipsMParam.yAxisVal = 12800.000000f;
                loadTipsMParam.xAxisVal = 12280.000000f;

                DebugHelper.Assert(DriverEngine.Instance.Engine != IntPtr.Zero);
                IntPtr ptr = DriverEngine.Instance.Engine;
                ret = TestAPI.AutomationTestUnloadTips(ptr, loadTipsMParam);
                if (ret)
                {
                    MessageBox.Show("Pipette drop tips completed!");
                }

            });
        }
        /// <summary>
        /// Sends a single-channel ChoiceMParamWH (channel 0, X and Y at 0, Z 96) to
        /// AutomationTestChoiceMsg. The messages call the result the needle replacement mode.
        /// </summary>
        private async void Button_Click_Start_Exit(object sender, RoutedEventArgs e)
        {
            Task.Factory.StartNew( () =>
            {
                ChoiceMParamWH choiceMParam = new ChoiceMParamWH();
                choiceMParam.armId = 0;
                choiceMParam.channelId = 0;
                choiceMParam.xAxisVal = 0f;
                choiceMParam.yAxisVal = 0f;
                choiceMParam.zAxisVal = 96f;
                choiceMParam.basezAxisVal = 96f;

                DebugHelper.Assert(DriverEngine.Instance.Engine != IntPtr.Zero);
                IntPtr ptr = DriverEngine.Instance.Engine;
                bool ret = TestAPI.AutomationTestChoiceMsg(ptr, choiceMParam);
                if (ret)
                {
                    MessageBox.Show("Enter the needle replacement mode!");
                }
                else
                {
                    MessageBox.Show("Failed to enter needle replacement mode!");
                }


            });
        }


        /// <summary>
        /// Loads tips at the fixed point X 14107, Y 12350, at Z 96 for channels 0 to 2, using
        /// loadModel 0.
        /// </summary>
        private async void Button_Click_LoadTip(object sender, RoutedEventArgs e)
        {
            bool ret;

            Task.Factory.StartNew(() =>
            {
                LoadTipsMParamWH loadTipsMParam = new LoadTipsMParamWH();

                loadTipsMParam.armId = 0;
                loadTipsMParam.channelCount = 8;
                float[] array = new float[3] { 96, 96, 96 };

                loadTipsMParam.xAxisVal = 14107;
                loadTipsMParam.yAxisVal = 12350;
                loadTipsMParam.zAxisVal = array;
                int[] iArray = new int[3] { 0, 1, 2 };
                loadTipsMParam.channelId = iArray;

                loadTipsMParam.basezAxisVal = 96;
                loadTipsMParam.loadModel = 0;
                DebugHelper.Assert(DriverEngine.Instance.Engine != IntPtr.Zero);
                IntPtr ptr = DriverEngine.Instance.Engine;
                ret = TestAPI.AutomationTestLoadTips(ptr, loadTipsMParam);
                if (ret)
                {
                    MessageBox.Show("Replacement needle successful!");
                }
                else
                {
                    MessageBox.Show("replacement needleFailed!");
                }

            });
        }

        /// <summary>
        /// Runs on the UI thread with no task. That matters because WPF lets controls such as these
        /// text boxes and signalList items be changed only from the thread that owns them.
        /// </summary>
        private async void btnGetDeviceData_Click (object sender, RoutedEventArgs e)
        {
            {
                    // Both dictionaries start empty and are passed by ref, so the call may fill
                    // them or replace them. Keys 0 and 1 are the only ones read below.
                    Dictionary<int, DriverLibrary.Point3D> getworkAxis = new Dictionary<int, 
                        DriverLibrary.Point3D>();
                    Dictionary<int, DriverLibrary.Point3D> getTaughtAxis = new Dictionary<int, 
                        DriverLibrary.Point3D>();
                    DebugHelper.Assert(DriverEngine.Instance.Engine != IntPtr.Zero);
                    IntPtr ptr = DriverEngine.Instance.Engine;
                    int ret = TestAPI.AutomationTestGetDeviceData(ptr, ref getworkAxis,
                        ref getTaughtAxis);
                    // Any non-negative return counts as success. A negative one only writes a
                    // failure line to the log and changes nothing on screen.
                    if (ret >= 0)
                    {

                        // On a device other than NucleicAcid2 nothing is refreshed.
                        if (!CalibrationGlobalsMaintain.Instance.IsNucleicAcid2DeviceType)
                        {
                            // Returning here also skips the success log lines at the end of the
                            // block.
                            return;
                        }

                        // Only the Y of each work point is shown. For example, key 0 with Y 12.5
                        // sets tbGrabRDestPos to "12.5", and key 1 sets tbGrabLDestPos the same
                        // way. Keys other than 0 and 1 are ignored.
                        foreach (var item in getworkAxis)
                        {
                            if (item.Key==0)
                            {
                                // The log line is written before the assignment, so it records
                                // both the new Y and the text being replaced.
                                STMLOGAreaViewModel.DebugOutput($"11111111222233333 Y:{item.Value.Y} this.tbGrabRDestPos.Text:{this.tbGrabRDestPos.Text}");

                                this.tbGrabRDestPos.Text = item.Value.Y.ToString();
                            }
      
                            if (item.Key==1)
                            {
                                STMLOGAreaViewModel.DebugOutput($"1111111122223333344444  Y:{item.Value.Y} this.tbGrabLDestPos.Text:{this.tbGrabLDestPos.Text}");
                                this.tbGrabLDestPos.Text = item.Value.Y.ToString();

                            }
                        }
                        // A taught point whose X and Y are both 0 counts as not taught, and Z is
                        // not checked. For example, key 1 at (0, 0) clears the four TeachingArea
                        // flags and hides signalList[1]. Key 1 at (0, 5) sets them and shows the
                        // mark.
                        foreach (var item in getTaughtAxis)
                        {
                            if (item.Key == 0)
                            {
                                if (item.Value.X == 0 && item.Value.Y == 0)
                                {

                                    // The area, its name and both of its teaching points are set
                                    // together, so all four flags always agree after a refresh.
                                    DataModelView.Instance.TeachingAreaR.bIsTeachCompleted = false;
                                    DataModelView.Instance.TeachingAreaR.Name.bIsTeachCompleted = false;
                                    DataModelView.Instance.TeachingAreaR.TeachingPointDataR.bIsTeachCompleted = false;
                                    DataModelView.Instance.TeachingAreaR.TeachingPointDataR2.bIsTeachCompleted =
                                        false;
                                    // signalList holds the right area's mark at 0 and the left
                                    // area's at 1.
                                    signalList[0].Visibility = Visibility.Hidden;
                                }
                                else
                                {
                                    DataModelView.Instance.TeachingAreaR.bIsTeachCompleted = true;
                                    DataModelView.Instance.TeachingAreaR.Name.bIsTeachCompleted = true;
                                    DataModelView.Instance.TeachingAreaR.TeachingPointDataR.bIsTeachCompleted = true;
                                    DataModelView.Instance.TeachingAreaR.TeachingPointDataR2.bIsTeachCompleted = true;
                                    signalList[0].Visibility = Visibility.Visible;
                                }
                            }

                            if (item.Key == 1)
                            {

                                if (item.Value.X == 0 && item.Value.Y == 0)
                                {

                                    DataModelView.Instance.TeachingArea.bIsTeachCompleted = false;
                                    DataModelView.Instance.TeachingArea.Name.bIsTeachCompleted = false;
                                    DataModelView.Instance.TeachingArea.TeachingPointData.bIsTeachCompleted = false;
                                    DataModelView.Instance.TeachingArea.TeachingPointData2.bIsTeachCompleted = false;
                                    signalList[1].Visibility = Visibility.Hidden;
                                }
                                else
                                {
                                    DataModelView.Instance.TeachingArea.bIsTeachCompleted = true;
                                    DataModelView.Instance.TeachingArea.Name.bIsTeachCompleted = true;
                                    DataModelView.Instance.TeachingArea.TeachingPointData.bIsTeachCompleted = true;
                                    DataModelView.Instance.TeachingArea.TeachingPointData2.bIsTeachCompleted = true;
                                    signalList[1].Visibility = Visibility.Visible;
                                }
                            }
                        }

                        // Logs the Arm of the right area's first teaching point after the flags
                        // have been updated.
                        STMLOGAreaViewModel.DebugOutput("Armm :" + DataModelView.Instance.TeachingAreaR.TeachingPointDataR.Arm);
                        STMLOGAreaViewModel.DebugOutput("成功");
                    }
                    else
                    {
                        STMLOGAreaViewModel.DebugOutput("失败");
                    }
            }
        }
        /// <summary>
        /// Runs on the UI thread, so the click waits for AutomationTestSetSystemCapacity to return.
        /// The coating parameters use a single channel with X, Y, every Z and every channel Z at
        /// 96.
        /// </summary>
        private async void Button_Click_SetSystemCapacity(object sender, RoutedEventArgs e)
        {
            CoatingMParamWH choiceMParam = new CoatingMParamWH();

            choiceMParam.armId = 0;
            // The range is CoordinateCalculator.bigLoopR divided by 1000. If bigLoopR is floating
            // point, 4500 gives 4.5. If it is an integer, the division truncates and 4500 gives 4.
            choiceMParam.rangeVal = CoordinateCalculator.bigLoopR / 1000;
            choiceMParam.coatingShape = 5;
            choiceMParam.xAxisVal = 96f;
            choiceMParam.yAxisVal = 96f;
            float[] array = new float[3] { 96f, 96f, 96f };
            choiceMParam.zAxisVal = array;
            float[] zChArray = new float[3] { 96f, 96f, 96f };
            choiceMParam.zChAxisVal = zChArray;
            choiceMParam.channelCount = 1;
            int[] iArray = new int[3] { 0, 1, 2 };
            choiceMParam.channelId = iArray;
            choiceMParam.basezAxisVal = 96f;
            choiceMParam.coatingSpeed = 100;
            DebugHelper.Assert(DriverEngine.Instance.Engine != IntPtr.Zero);
            IntPtr ptr = DriverEngine.Instance.Engine;
            int ret = TestAPI.AutomationTestSetSystemCapacity(ptr,choiceMParam);
            // Unlike the boolean calls, this one succeeds only on exactly 0. Any other value,
            // positive or negative, shows the failure message.
            if (ret==0)
            {
                MessageBox.Show("Set system capacity successfully!");
            }
            else
            {
                MessageBox.Show("Failed to set system capacity!");
            }

        }

        /// <summary>
        /// Sends the unload parameters to AutomationTestUnloadTipsUnExecute. Its success and
        /// failure messages read the same as those of Button_Click_LoadTip.
        /// </summary>
        private async void Button_Click_UnloadTip(object sender, RoutedEventArgs e)
        {
            bool ret;
            Task.Factory.StartNew(() =>
            {
                UnloadTipsMParamWH loadTipsMParam = new UnloadTipsMParamWH();

                loadTipsMParam.armId = 0;
                loadTipsMParam.channelCount = 8;

                float[] array = new float[3] { 96f, 96, 96 };
                loadTipsMParam.zAxisVal = array;
                int[] iArray = new int[3] { 0, 1, 2 };
                loadTipsMParam.channelId = iArray;


                // X and Y are read from the shared BigHoleR middle coordinate inside the task. The
                // values used are whatever DataModelView holds when the task runs, not when the
                // button was clicked.
                loadTipsMParam.xAxisVal = DataModelView.Instance.BigHoleR.MiddleCoord.X;
                loadTipsMParam.yAxisVal = DataModelView.Instance.BigHoleR.MiddleCoord.Y;


                loadTipsMParam.basezAxisVal = 96;


                DebugHelper.Assert(DriverEngine.Instance.Engine != IntPtr.Zero);
                IntPtr ptr = DriverEngine.Instance.Engine;
                ret = TestAPI.AutomationTestUnloadTipsUnExecute(ptr, loadTipsMParam);
                if (ret)
                {
                    MessageBox.Show("Replacement needle successful!");
                }
                else
                {
                    MessageBox.Show("replacement needleFailed!");
                }

            });
        }
    }
}
