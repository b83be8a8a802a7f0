/*
 * Button handlers for a WPF calibration control. Each click handler builds a fixed
 * motion-parameter object and passes it to one DrivceOperate call (GripTransport, LoadTips,
 * Choice, Aspiterate or UnloadTips) inside an awaited SafeTask, then shows a message box for the
 * true or false result. Every click handler first reads a named entry from ParamManager with a
 * cast, but the object sent to the driver is always the literal one built in that handler, so the
 * values written here are what reach the hardware. Tip loading and unloading first check
 * DeckConfig's tip map for the box registered as "Tips箱1": loading needs at least one entry there,
 * and unloading needs none. RadioButton_Checked does not move anything; it sets the shared mparm
 * member and shows it in the property grid PgEdit.
 */
using DataRWDalDrive;
using DriverLib;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// 安装耗材
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonGetTips_OnClick(object sender, RoutedEventArgs e)
        {
            // The cast runs before any motion, so a stored "夹爪夹取" entry of another type throws
            // InvalidCastException here and nothing moves; after that the value read is replaced
            // by the object built below.
            GripTransportMParam  grip = (GripTransportMParam)ParamManager.GetMotionParm("夹爪夹取");
            // gripState 1 is the only field that differs from ButtonRemoveTips_OnClick, which
            // sends the same squeeze 27, spread 27 and speed 20 with gripState 0. All axis values
            // are 0.
            grip = new GripTransportMParam
            {
                gripState = 1,
                xAxisVal = 0,//加载X轴坐标
                yAxisVal = 0,//读取Y轴坐标 耗材区
                zAxisVal = 0,
                basezAxisVal = 0,
                angleVal = 0,
                squeezeVal = Convert.ToInt32(27),
                spreadVal = Convert.ToInt32(27),
                gripSpeed = Convert.ToInt32(20)
            };
            // The driver call and both message boxes run inside the delegate passed to SafeTask,
            // and the handler awaits that task.
            await SafeTask(() =>
            {
                // A true result from GripTransport is reported as a finished installation. A false
                // result is reported only as the robot being busy, with no further detail.
                if (DrivceOperate.GripTransport(grip))
                {
                    MessageBox.Show("耗材安装完成!");
                }
                else
                {
                    // Every handler in this class uses this same busy message for a false driver
                    // result.
                    MessageBox.Show("机器人工作中，请稍后再试!");
                }
            });
        }



        /// <summary>
        /// 卸载耗材
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonRemoveTips_OnClick(object sender, RoutedEventArgs e)
        {
            GripTransportMParam grip = (GripTransportMParam)ParamManager.GetMotionParm("夹爪夹取");
            // gripState 0 here, against 1 in ButtonGetTips_OnClick, is the only difference between
            // uninstalling and installing.
            grip = new GripTransportMParam
            {
                gripState = 0,
                xAxisVal = 0,//加载X轴坐标 耗材区
                yAxisVal = 0,//读取Y轴坐标 耗材区
                zAxisVal = 0,
                basezAxisVal = 0,
                angleVal = 0,
                squeezeVal = Convert.ToInt32(27),
                spreadVal = Convert.ToInt32(27),
                gripSpeed = Convert.ToInt32(20)
            };


            // This is awaited the same way as the install handler, and a true result shows the
            // removal-complete message.
            await SafeTask(() =>
            {
                if (DrivceOperate.GripTransport(grip))
                {
                    MessageBox.Show("耗材卸载完成!");
                }
                else
                {
                    MessageBox.Show("机器人工作中，请稍后再试!");
                }
            });
        }



        private async void LoadButtonGetTips_OnClick(object sender, RoutedEventArgs e)
        {
            // Looks up the type key of the box registered as "Tips箱1" in DeviceLigntTubeBox, then
            // copies that key's tip positions from ChannelTipsBox into a new Dictionary<int,
            // Point3D>.
            Dictionary<int, Point3D> tipDic = DeckConfig.ChannelTipsBox[DeckConfig.DeviceLigntTubeBox["Tips箱1"].LigntTubeGroupType.Key].ToDictionary(x => x.Key, x => x.Value);//加载T200
            // With no tip positions recorded there is nothing to pick up, so the handler warns and
            // returns before any parameter is read or any motion is sent.
            if (tipDic.Count == 0)
            {
                MessageBox.Show("没有可取的枪头!");
                return;
            }
            Dictionary<int, Point3D> vialDic = DeckConfig.VailRackPos.ToDictionary(x => x.Key, x => x.Value);//加载1#
            LoadTipsMParamWH mparm= (LoadTipsMParamWH)ParamManager.GetMotionParm("肛门加载停靠");
            // channelCount is 0 and the zAxisVal and channelId arrays are empty, so no per-channel
            // values are supplied. Arm 3, base Z 139 and loadModel 1 are the only non-zero
            // settings, and 139 is also the base Z that PTButton_OnClick uses for unloading.
            LoadTipsMParamWH ctcTips = new LoadTipsMParamWH
            {
                armId = 3,
                channelCount = 0,
                xAxisVal = 0,//加载X轴坐标
                yAxisVal = 0,//读取Y轴坐标
                zAxisVal = new float[] { },
                basezAxisVal = 139,
                channelId = new int[] { },
                loadModel = 1
            };

           // LoadTips is awaited through SafeTask like the other calls, and a true result shows
           // the tip-loaded message.
           await SafeTask(() => {
               if (DrivceOperate.LoadTips(ctcTips))
               {
                   MessageBox.Show("加装Tip完成!");
               }
               else
               {
                   MessageBox.Show("机器人工作中，请稍后再试!");
               }
           });
            
        }



        private async void CHButtonGetTips_OnClick(object sender, RoutedEventArgs e)
        {
            // Both dictionaries are built the same way as in LoadButtonGetTips_OnClick, but this
            // handler does not test their counts, so the Choice call goes ahead even when the tip
            // box is empty.
            Dictionary<int, Point3D> Dic = DeckConfig.ChannelTipsBox[DeckConfig.DeviceLigntTubeBox["Tips箱1"].LigntTubeGroupType.Key].ToDictionary(x => x.Key, x => x.Value);//加载T200
            Dictionary<int, Point3D> rackDic = DeckConfig.VailRackPos.ToDictionary(x => x.Key, x => x.Value);//获取当前管架区位置信息    
            ChoiceMParamWH mparm= (ChoiceMParamWH)ParamManager.GetMotionParm("肛门对点");
            // This is a single Choice call with channelId 0, all axes at 0 and base Z 134, the
            // same base Z as the empty-tip aspirate handlers.
            ChoiceMParamWH parm = new ChoiceMParamWH
            {
                armId = 3,
                channelId = 0,
                xAxisVal = 0,
                yAxisVal = 0,
                zAxisVal = 0,
                basezAxisVal = 134
            };
           await SafeTask(()=>{
               if (DrivceOperate.Choice(parm))
               {
                   MessageBox.Show("肛门对点完成!");
               }
               else
               {
                   MessageBox.Show("机器人工作中，请稍后再试!");
               }
           });
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton button = sender as RadioButton;
            // Tag is an object compared against string constants, so a stored parameter is loaded
            // only when Tag holds exactly "Tag2" or "Tag4". Any other tag leaves mparm with
            // whatever an earlier selection put there.
            switch (button.Tag)
            {
                case "Tag2":
                    mparm = ParamManager.GetMotionParm("移液吸");
                    break;
                case "Tag4":
                    mparm = ParamManager.GetMotionParm("移液排");
                    break;
                default:
                    break;
            }
            // mparm can still be null if neither tag has been chosen yet or if ParamManager
            // returned null. In that case the grid keeps showing its current object.
            if (mparm == null)
                return;
            // Assigning the object makes the property grid display mparm's properties for editing.
            PgEdit.SelectedObject = mparm;
        }



        /// <summary>
        /// 空枪头移液
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void KQTButton_OnClick(object sender, RoutedEventArgs e)
        {
            // "移液吸" is read here while KQTButton_OnClick1 reads "移液排". Because both handlers
            // replace the read value with the literal object below, they send identical
            // parameters, and editing the values here does not change the other handler.
            AspirateMParamWH aspirateMParam = (AspirateMParamWH)ParamManager.GetMotionParm("移液吸");
            // Both arrays hold one element, so the call targets channel 1 with Z 105 and base Z
            // 134. Every optional step (leading and trailing air, mixing, wall knock, bubble
            // removal, top-up) has its flag set to false, although mixCount, mixvolume and the air
            // and liquid volumes still carry values.
            aspirateMParam = new AspirateMParamWH
            {
                armId = 3,
                channelCount = 0,
                xAxisVal = 0,
                yAxisVal = 0,//其余位置需要专门标定
                zAxisVal = new float[] { 105},
                channelId = new int[] { 1},
                basezAxisVal = 134,
                aspirateSpeed = Convert.ToInt32(10),
                aspirateAcceleration = Convert.ToInt32(5000),
                isBeforeAir = false,
                isAfterAir = false,
                aspirateDelay = 0,
                aspirateOutSpeed = 10,
                isKnockWall = false,
                isMix = false,
                mixCount = 5,
                mixvolume = 70.0f,
                mixzAxisVal = 10.0f,
                beforeAirDelay = 0,
                beforeAirpAxisVal = 3.0f,
                afterAirDelay = 0,
                afterAirpAxisVal = 3.0f,
                isIncLiquidBefore = false, //大TIP除气泡
                IncLiquidBeforepAxisVal = 0.0f, //大TIP除气泡吸取的气泡
                isIncLiquidAfter = false,   //大TIP补液
                IncLiquidAfterpAxisVal = 0.0f   //大TIP补液吸取的液体
            };

           // A true result reports the pipetting as done; a false result gives the busy message.
           await SafeTask(() =>
            {
                if (DrivceOperate.Aspiterate(aspirateMParam))
                {
                    MessageBox.Show("移液完成!");
                }
                else
                {
                    MessageBox.Show("机器人工作中，请稍后再试!");
                }
            });
            
        }




        /// <summary>
        /// 带枪头移液
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BZTButton_OnClick(object sender, RoutedEventArgs e)
        {
            AspirateMParamWH aspirateMParam = (AspirateMParamWH)ParamManager.GetMotionParm("移液吸");
            // basezAxisVal is the only field that differs from KQTButton_OnClick: 118 here for the
            // with-tip case against 134 for the empty-tip case, a gap of 16. Channel 1 and Z 105
            // are unchanged.
            aspirateMParam = new AspirateMParamWH
            {
                armId = 3,
                channelCount = 0,
                xAxisVal = 0,
                yAxisVal = 0,//其余位置需要专门标定
                zAxisVal = new float[] { 105},
                channelId = new int[] { 1},
                basezAxisVal = 118,
                aspirateSpeed = Convert.ToInt32(10),
                aspirateAcceleration = Convert.ToInt32(5000),
                isBeforeAir = false,
                isAfterAir = false,
                aspirateDelay = 0,
                aspirateOutSpeed = 10,
                isKnockWall = false,
                isMix = false,
                mixCount = 5,
                mixvolume = 70.0f,
                mixzAxisVal = 10.0f,
                beforeAirDelay = 0,
                beforeAirpAxisVal = 3.0f,
                afterAirDelay = 0,
                afterAirpAxisVal = 3.0f,
                isIncLiquidBefore = false, //大TIP除气泡
                IncLiquidBeforepAxisVal = 0.0f, //大TIP除气泡吸取的气泡
                isIncLiquidAfter = false,   //大TIP补液
                IncLiquidAfterpAxisVal = 0.0f   //大TIP补液吸取的液体
            };

           await SafeTask(() =>
            {
                if (DrivceOperate.Aspiterate(aspirateMParam))
                {
                    MessageBox.Show("移液完成!");
                }
                else
                {
                    MessageBox.Show("机器人工作中，请稍后再试!");
                }
            });
           
        }



        /// <summary>
        /// 空枪头移液
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void KQTButton_OnClick1(object sender, RoutedEventArgs e)
        {
            AspirateMParamWH aspirateMParam = (AspirateMParamWH)ParamManager.GetMotionParm("移液排");
            // This is the "移液排" counterpart of KQTButton_OnClick. The entry read differs, but the
            // object built here is the same, with base Z 134 and Z 105 on channel 1.
            aspirateMParam = new AspirateMParamWH
            {
                armId = 3,
                channelCount = 0,
                xAxisVal = 0,
                yAxisVal = 0,//其余位置需要专门标定
                zAxisVal = new float[] { 105},
                channelId = new int[] { 1},
                basezAxisVal = 134,
                aspirateSpeed = Convert.ToInt32(10),
                aspirateAcceleration = Convert.ToInt32(5000),
                isBeforeAir = false,
                isAfterAir = false,
                aspirateDelay = 0,
                aspirateOutSpeed = 10,
                isKnockWall = false,
                isMix = false,
                mixCount = 5,
                mixvolume = 70.0f,
                mixzAxisVal = 10.0f,
                beforeAirDelay = 0,
                beforeAirpAxisVal = 3.0f,
                afterAirDelay = 0,
                afterAirpAxisVal = 3.0f,
                isIncLiquidBefore = false, //大TIP除气泡
                IncLiquidBeforepAxisVal = 0.0f, //大TIP除气泡吸取的气泡
                isIncLiquidAfter = false,   //大TIP补液
                IncLiquidAfterpAxisVal = 0.0f   //大TIP补液吸取的液体
            };
            await SafeTask(() =>
            {
                if (DrivceOperate.Aspiterate(aspirateMParam))
                {
                    MessageBox.Show("移液完成!");
                }
                else
                {
                    MessageBox.Show("机器人工作中，请稍后再试!");
                }
            });
        }



        /// <summary>
        /// 带枪头移液
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BZTButton_OnClick1(object sender, RoutedEventArgs e)
        {
            AspirateMParamWH aspirateMParam = (AspirateMParamWH)ParamManager.GetMotionParm("移液排");
            // This matches BZTButton_OnClick: base Z 118 and Z 105 on channel 1.
            aspirateMParam = new AspirateMParamWH
            {
                armId = 3,
                channelCount = 0,
                xAxisVal = 0,
                yAxisVal = 0,//其余位置需要专门标定
                zAxisVal = new float[] { 105},
                channelId = new int[] { 1},
                basezAxisVal = 118,
                aspirateSpeed = Convert.ToInt32(10),
                aspirateAcceleration = Convert.ToInt32(5000),
                isBeforeAir = false,
                isAfterAir = false,
                aspirateDelay = 0,
                aspirateOutSpeed = 10,
                isKnockWall = false,
                isMix = false,
                mixCount = 5,
                mixvolume = 70.0f,
                mixzAxisVal = 10.0f,
                beforeAirDelay = 0,
                beforeAirpAxisVal = 3.0f,
                afterAirDelay = 0,
                afterAirpAxisVal = 3.0f,
                isIncLiquidBefore = false, //大TIP除气泡
                IncLiquidBeforepAxisVal = 0.0f, //大TIP除气泡吸取的气泡
                isIncLiquidAfter = false,   //大TIP补液
                IncLiquidAfterpAxisVal = 0.0f   //大TIP补液吸取的液体
            };
           await SafeTask(()=>
            {
                if (DrivceOperate.Aspiterate(aspirateMParam))
                {
                    MessageBox.Show("移液完成!");
                }
                else
                {
                    MessageBox.Show("机器人工作中，请稍后再试!");
                }
            });
           
        }

        /// <summary>
        /// 空枪头移液
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void KQTButton_OnClick2(object sender, RoutedEventArgs e)
        {
            AspirateMParamWH aspirateMParam = (AspirateMParamWH)ParamManager.GetMotionParm("孵育吸");
            // This incubation variant, read under "孵育吸", raises the channel Z from 105 to 256.
            // With base Z 134 it is the empty-tip case, and BZTButton_OnClick2 differs from it
            // only by base Z 118.
            aspirateMParam = new AspirateMParamWH
            {
                armId = 3,
                channelCount = 0,
                xAxisVal = 0,
                yAxisVal = 0,//其余位置需要专门标定
                zAxisVal = new float[] {256},
                channelId = new int[] {1},
                basezAxisVal = 134,
                aspirateSpeed = Convert.ToInt32(10),
                aspirateAcceleration = Convert.ToInt32(5000),
                isBeforeAir = false,
                isAfterAir = false,
                aspirateDelay = 0,
                aspirateOutSpeed = 10,
                isKnockWall = false,
                isMix = false,
                mixCount = 5,
                mixvolume = 70.0f,
                mixzAxisVal = 10.0f,
                beforeAirDelay = 0,
                beforeAirpAxisVal = 3.0f,
                afterAirDelay = 0,
                afterAirpAxisVal = 3.0f,
                isIncLiquidBefore = false, //大TIP除气泡
                IncLiquidBeforepAxisVal = 0.0f, //大TIP除气泡吸取的气泡
                isIncLiquidAfter = false,   //大TIP补液
                IncLiquidAfterpAxisVal = 0.0f   //大TIP补液吸取的液体
            };

           await SafeTask(() =>
            {
                if (DrivceOperate.Aspiterate(aspirateMParam))
                {
                    MessageBox.Show("移液完成!");
                }
                else
                {
                    MessageBox.Show("机器人工作中，请稍后再试!");
                }
            });
            
        }




        /// <summary>
        /// 带枪头移液
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BZTButton_OnClick2(object sender, RoutedEventArgs e)
        {
            AspirateMParamWH aspirateMParam = (AspirateMParamWH)ParamManager.GetMotionParm("孵育吸");
            // Z 256 with base Z 118 makes this the with-tip counterpart of KQTButton_OnClick2.
            aspirateMParam = new AspirateMParamWH
            {
                armId = 3,
                channelCount = 0,
                xAxisVal = 0,
                yAxisVal = 0,//其余位置需要专门标定
                zAxisVal = new float[] {256},
                channelId = new int[] {1},
                basezAxisVal = 118,
                aspirateSpeed = Convert.ToInt32(10),
                aspirateAcceleration = Convert.ToInt32(5000),
                isBeforeAir = false,
                isAfterAir = false,
                aspirateDelay = 0,
                aspirateOutSpeed = 10,
                isKnockWall = false,
                isMix = false,
                mixCount = 5,
                mixvolume = 70.0f,
                mixzAxisVal = 10.0f,
                beforeAirDelay = 0,
                beforeAirpAxisVal = 3.0f,
                afterAirDelay = 0,
                afterAirpAxisVal = 3.0f,
                isIncLiquidBefore = false, //大TIP除气泡
                IncLiquidBeforepAxisVal = 0.0f, //大TIP除气泡吸取的气泡
                isIncLiquidAfter = false,   //大TIP补液
                IncLiquidAfterpAxisVal = 0.0f   //大TIP补液吸取的液体
            };
            await SafeTask(() =>
            {
                if (DrivceOperate.Aspiterate(aspirateMParam))
                {
                    MessageBox.Show("移液完成!");
                }
                else
                {
                    MessageBox.Show("机器人工作中，请稍后再试!");
                }
            });
        }



        private async void PTButton_OnClick(object sender, RoutedEventArgs e)
        {
            // This is the same lookup as in LoadButtonGetTips_OnClick, but here a non-empty result
            // blocks the action, because the tip position must be cleared before tips can be
            // unloaded.
            var t200TipHolder = DeckConfig.ChannelTipsBox[DeckConfig.DeviceLigntTubeBox["Tips箱1"].LigntTubeGroupType.Key].ToDictionary(x => x.Key, x => x.Value);
            if (t200TipHolder.Count > 0)
            {
                // The loop body returns on its first entry. With any entry present, the warning
                // appears once and the handler ends, just as a plain Count > 0 test would.
                foreach (var item in t200TipHolder)
                {
                    System.Windows.MessageBox.Show("当前下枪位置不为空，请卸载后再进行操作!");
                    return;
                }
            }

            UnloadTipsMParamWH umw = (UnloadTipsMParamWH)ParamManager.GetMotionParm("肛门卸载");
            // As in the load call, channelCount is 0 and both channel arrays are empty, with base
            // Z 139 on arm 3.
            umw = new UnloadTipsMParamWH
            {
                armId = 3,
                channelCount = 0,
                xAxisVal = 0,//下吸头 
                yAxisVal = 0,//下吸头  下吸头区
                zAxisVal = new float[] {},
                channelId = new int[] { },
                basezAxisVal = 139,
            };
            // UnloadTips runs only after the holder check passes, and a true result reports the
            // tips as unloaded.
            await SafeTask(() =>
            {
                if (DrivceOperate.UnloadTips(umw))
                {
                    MessageBox.Show("卸载Tip完成!");
                }
                else
                {
                    MessageBox.Show("机器人工作中，请稍后再试!");
                }
            });
            return;
        }
    }
}
