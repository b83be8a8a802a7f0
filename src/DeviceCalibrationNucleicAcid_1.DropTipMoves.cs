/*
 * Drives tip handling for a calibration screen through three button handlers that share one
 * pattern: pick the target points, ask the operator to confirm, then run the motion calls on
 * background tasks and report failures. The combo box CmbIsMedicalChannel chooses which global
 * point dictionary is used, and each dictionary key is an arm id that selects its axis set. The
 * first handler raises each arm and then loads tips at its point. The second drops tips at the
 * same points. The third runs aspirate, grip-move and unload on arm 1 only, then saves the pipette
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DriverLibrary;
using DriverManager;
using DriverLib;
using DriverManager.pipette;
using System.Numerics;
using DriverLib.Engine;
using System.Security.Policy;
using PropertyChanged;
using System.Windows.Controls.WpfPropertyGrid;
using System.Windows.Controls.WpfPropertyGrid.Design;

namespace DriverTest.UIView
{//自动产生锡泉属性监控整个过程包过set()和get
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        /// <summary>
        /// Loads tips at each arm's stored point. Each arm is raised before any load starts, so the
        /// load tasks begin only after every arm has moved.
        /// </summary>
        private async void BtnGoToDropTip(object sender, RoutedEventArgs e)
        {          
            Dictionary<int, Point3D> goToDropTipPoints = null;
            // Index 0 selects the list-tip positions, and any other index selects the drop-tip
            // positions; the dictionary's keys decide which arms move.
            if (CmbIsMedicalChannel.SelectedIndex == 0)
            {
                goToDropTipPoints = HorizonGlobalDict.ListTips_Positions;
                
            }
            else
            {
                goToDropTipPoints = HorizonGlobalDict.DropTips_Positions;
            }
            // Cancel stops the handler here, before any axis is commanded.
            if (MessageBox.Show("注意1：拔卸尖过程可能会发生机械干涉，故尽量在移动下一步时将枪头放置在管嘴附件（不能挨着），尽量不要放在设备外位置。\n" +
                    "这一步点击后1号X轴电机会移动到管嘴上方准备拔卸尖，请自行判断是否需要移动夹爪。\n" +
                    "注意2：管嘴与枪头拔卸尖会存在差异，可能需要手动调整几次校准参数。\n" +
                    "注意3：XYZ坐标需正确配置，否则存在撞击风险。\n" +
                    "注意4：点击了移动后才能操作拔卸尖，如果移动完成后则会自动拔卸尖。\n" +
                    "注意5：如果需要手动拔卸尖，那么仅需要保留一个传感器屏蔽条，且不要改变1号通道的位置，这样移动可以保证到卸尖的地方。\n" +
                    "操作步骤：\n" +
                    "1、移动：移动管嘴附近，通过UI进行手动交互操作，可以移动夹爪和XYZ电机位置。\n" +
                    "2、卸尖枪头：不需要；拔管嘴需要打开\n" +
                    "3. 调参: 调整拔卸尖参数后，再点击按钮生效。\n", "注意事项", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }


            List<Task> t = new List<Task>();
            string errorString = "";
            // Each arm is raised one at a time on the UI thread with gripState 1 and Z 800. The
            // first failure shows a message and returns, so later arms are not raised and no tips
            // are loaded.
            foreach (var item in goToDropTipPoints)
            {
                DriverManager.AxesComp axes = DriverManager.GlobalDictionary.GetAxisSet(item.Key);
                GripTransportMParam param = new GripTransportMParam();
                param.gripState = 1;
                // The remaining fields are given -1 as passed values; only Z and the grip state
                // and speed carry explicit targets here.
                param.xAxisVal = -1;
                param.yAxisVal = -1;
                param.zAxisVal = 800;
                param.basezAxisVal = -1;
                param.angleVal = -1;
                param.squeezeVal = -1;
                param.spreadVal = -1;
                param.gripSpeed = 9500;
                bool flag = axes.GripTransport(param);
                if (!flag)
                {
                    errorString = $"1号XYZ电机复位失败，所以无法移动XYZ值！";
                    MessageBox.Show(errorString);
                    return;
                }

            }
            // Runs one task per arm, so all loads proceed in parallel; a failure on one arm does
            // not stop the others.
            foreach (var item in goToDropTipPoints)
            {
                DriverManager.AxesComp axes = DriverManager.GlobalDictionary.GetAxisSet(item.Key);
                LoadTipsMParamWH param = new LoadTipsMParamWH();
                param.armId = item.Key;
                param.channelCount = 1;
                param.xAxisVal = (float)item.Value.X;
                param.yAxisVal = (float)item.Value.Y;
                // Only channel 1 is used, with a single Z entry of 1. The real height comes from
                // basezAxisVal, which takes the point's Z.
                param.zAxisVal = new float[] { 1 };
                param.channelId = new int[] { 1 };
                param.basezAxisVal = (float)item.Value.Z;
                param.loadModel = 1;
                var t1 =
                Task.Factory.StartNew(() =>
                {
                    if (axes.LoadTips(param) == false)
                    {
                        // Failures from every task are appended to one shared string, one line per
                        // arm, so the report can list several arms.
                        errorString += $"LoadTipsComplete失败，移动失败，1号坐标：{item.Value.X}, " +
                                       $"{item.Value.Y}, {item.Value.Z}，axis:{item.Key}\r\n";
                    }
                });
                t.Add(t1);
            }
            // Waits for every load task before reporting, so the message and log appear once,
            // after all arms finish.
            await Task.WhenAll(t);
            if (!string.IsNullOrEmpty(errorString))
            {
                HCILogger.Log(errorString);
                MessageBox.Show(errorString);
            }
        }
        /// <summary>
        /// Drops tips at the same dictionary of points that the load handler uses, so the combo box
        /// must be set the same way for both.
        /// </summary>
        private async void BtnDropTip(object sender, RoutedEventArgs e)
        {//卸尖移动过程
            // Both fields must be non-empty before anything moves; an empty field shows a message
            // and stops the handler.
            if (string.IsNullOrEmpty(CHdropTip.Text) || string.IsNullOrEmpty(CHDWlistTip.Text))
            {
                MessageBox.Show("通道数和定位孔数参数不能为空，请填写通道数和定位孔数");
                return;
            }
            List<Task> t = new List<Task>();
            Dictionary<int, Point3D> goToDropTipPoints = null;
            if (CmbIsMedicalChannel.SelectedIndex == 0)
            {
                goToDropTipPoints = HorizonGlobalDict.ListTips_Positions;
            }
            else
            {
                goToDropTipPoints = HorizonGlobalDict.DropTips_Positions;
            }
            string errorString = "";
            foreach (var item in goToDropTipPoints)
            {
                DriverManager.AxesComp axes = DriverManager.GlobalDictionary.GetAxisSet(item.Key);
                // Both zAxisVal and basezAxisVal take the point's Z, for channel 1 only.
                ChoiceMParamWH choiceMParamWH = new ChoiceMParamWH
                {
                    armId = item.Key,
                    channelId = 1,
                    xAxisVal = (float)item.Value.X,
                    yAxisVal = (float)item.Value.Y,
                    zAxisVal = (float)item.Value.Z,
                    basezAxisVal = (float)item.Value.Z,
                };
                var t1 =
                Task.Factory.StartNew(() =>
                {
                    if (axes.DropTipsComplete(choiceMParamWH) == false)
                    {
                        errorString += $"DropTipsComplete失败，移动失败，1号坐标：{item.Value.X}, " +
                                       $"{item.Value.Y}, {item.Value.Z}，axis:{item.Key}\r\n";
                    }
                    // This push runs whether or not DropTipsComplete succeeded, on the axis looked
                    // up by the name "Key" plus the arm id, for example "Key2" for arm 2.
                    DriverManager.GlobalDictionary.GetAxisByType($"Key{item.Key}").Push(ApplicationClass.DropTipGasTask);
                });
                t.Add(t1);
            }
            await Task.WhenAll(t);
            if (!string.IsNullOrEmpty(errorString))
            {
                HCILogger.Log(errorString);
                MessageBox.Show(errorString);
            }
        }
        /// <summary>
        /// Runs one full sequence on arm 1: aspirate at the upper reference position, move with the
        /// grip to just above the lower position, unload tips there, then save the pipette
        /// configuration.
        /// </summary>
        private async void BtnGoToPointWithPipAndMove(object sender, RoutedEventArgs e)
        {
           

            // The reference X and Y are held as strings. Both must parse as doubles, or the
            // handler stops before the confirmation dialog.
            bool validateResult1 = double.TryParse(PipetteManager.RefPointXCoord, out double refPointXCoord);
            bool validateResult = double.TryParse(PipetteManager.RefPointYCoord, out double refPointYCoord);
            if (validateResult == false || validateResult1 == false)
            {
                MessageBox.Show("参考点X/Y坐标有误，仅接受float数字");
                return;
            }

            if (MessageBox.Show("注意1：移动过程可能会发生机械干涉，故移动下一步时请尽量将枪头放置在移液枪附件，尽量不要放在设备外位置。\n" +
                    "这一步点击后1号X轴电机会移动到指定拔卸尖孔上方准备，请自行判断是否需要移动夹爪。\n" +
                    "注意2：点击了移动后才能操作插针拔卸尖，如果移动完成后则会自动插针拔卸尖（如果设置了公差）\n" +
                    "操作步骤：\n" +
                    "1、移动：移动到枪头位置，在Q34的底下进行手动交互操作，可以移动夹爪和XYZ电机位置。\n" +
                    "2、插针：将XYZ的针头对齐这个卸针点，卸针放在xyz的卸针点，卸枪头放在hh的卸枪头点，是逐层向下细化的，实际使用的时候，后面的层会包含前面所有的点，可徐逐渐深入，不要直接插到枪头位置，可能会导致压扁枪头或者扎坏枪头。\n" +
                    "3、卸尖任务：通过点击按钮生效。\n", "注意事项", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // Builds a fresh manager from the static reference values. The upper and lower
            // positions are then overwritten with the current real XYZ and HH positions, and the
            // task below moves to those.
            PipetteManager pipetteManager = new PipetteManager();
            pipetteManager.Init(PipetteManager.PressPlateRefPosition, PipetteManager.RefPointXCoord, PipetteManager.RefPointYCoord);
            pipetteManager.TcUpPosition = HorizonGlobalDict.XYZRealPosition;
            pipetteManager.TcLowPosition = HorizonGlobalDict.HHRealPosition;
            var t1 = Task.Factory.StartNew(() =>
            {
                // The whole sequence holds the lock on arm 1's axis set. Any other code that locks
                // the same object waits until the sequence ends.
                DriverManager.AxesComp axes = DriverManager.GlobalDictionary.GetAxisSet(1);
                lock (axes)
                {


                    // Marks arm 1 as moving, with action type 1, for the length of the sequence;
                    // both fields are set back to -1 at the end.
                    axes.CurrentMoveArmID = 1;
                    axes.CurrentActionType = 1;
                    AspirateMParamWH param = new AspirateMParamWH();
                    param.armId = 1;
                    param.channelCount = 1;
                    param.xAxisVal = pipetteManager.TcUpPosition.X;
                    param.yAxisVal = pipetteManager.TcUpPosition.Y;
                    // The Z list gives four heights, 800, 500, 500 and 800, for the single channel
                    // 1.
                    param.zAxisVal = new float[] { 800, 500, 500, 800 };
                    param.channelId = new int[] { 1 };
                    param.basezAxisVal = 1;
                    param.aspirateSpeed = 9500;
                    param.aspirateAcceleration = 1700;
                    param.aspirateDeceleration = 1700;
                    param.isBeforeAir = false;
                    param.beforeAirpAxisVal = 0;
                    param.beforeAirDelay = 0;
                    param.isAfterAir = false;
                    param.afterAirpAxisVal = 0;
                    param.afterAirDelay = 0;
                    param.isSurvey = false;
                    param.aspirateEnterSpeed = 0;
                    param.aspirateOutSpeed = 4000;
                    param.isMix = false;
                    param.mixCount = 0;
                    param.mixvolume = 0;
                    param.mixzAxisVal = 0;
                    param.pAxisVal = null;
                    param.isIncLiquidBefore = false;
                    param.IncLiquidBeforepAxisVal = 0;
                    param.isIncLiquidAfter = false;
                    param.IncLiquidAfterpAxisVal = 0;
                    param.aspirateDelay = 0;

                    param.knockSpeed = 2000;        // 敲击速度
                    param.knockDirection = 1;       // 敲击方向
                    param.knockWellzAxisVal = 0;
                    param.knockWellxOryAxisVal = 0;
                    param.knockWallDelay = 10;         // 敲击等待时间
                    param.isKnockWall = false;      // 是否敲击

                    var rrr = axes.AspirateMParamWH(param);
                    // The boolean result is shown but does not gate the next step; the grip move
                    // runs even if aspirate returned false.
                    MessageBox.Show($"执行1号移动成功？{rrr}");


                    // The X and Z positions are read right after aspirating, read again after the
                    // unload and written back into CurPos, so CurPos keeps where the unload left
                    // the axes. No motor is commanded to move.
                    float xPos2 = axes.GetAxisByType("X").CurPos;
                    float zPos2 = axes.GetAxisByType("Z").CurPos;

                    GripTransportMParam gripTransportMParam = new GripTransportMParam();
                    gripTransportMParam.gripState = 0;
                    gripTransportMParam.xAxisVal = (float)pipetteManager.TcLowPosition.X;
                    gripTransportMParam.yAxisVal = (float)pipetteManager.TcLowPosition.Y;
                    // The grip move stops 80 above the lower position. For a lower Z of 300, the
                    // target Z is 220.
                    gripTransportMParam.zAxisVal = (float)pipetteManager.TcLowPosition.Z - 80;
                    gripTransportMParam.basezAxisVal = -1;
                    gripTransportMParam.angleVal = -1;
                    gripTransportMParam.squeezeVal = -1;
                    gripTransportMParam.spreadVal = -1;
                    gripTransportMParam.gripSpeed = 9500;

                    rrr = axes.GripTransport(gripTransportMParam);
                    MessageBox.Show($"执行1号寻枪头孔移动成功？{rrr},　" +
                        $"tc位置:({pipetteManager.TcLowPosition.X}, {pipetteManager.TcLowPosition.Y}, " +
                        $"{pipetteManager.TcLowPosition.Z - 80})");

                    // Tips are unloaded only when the grip move succeeded. Otherwise the handler
                    // skips to resetting the arm state.
                    if (rrr)
                    {
                        var pppp = new UnloadTipsMParamWH();
                        pppp.armId = 1;
                        pppp.channelCount = 1;
                        pppp.xAxisVal = (float)pipetteManager.TcLowPosition.X;
                        pppp.yAxisVal = (float)pipetteManager.TcLowPosition.Y;
                        pppp.zAxisVal = new float[] { 1 };
                        pppp.channelId = new int[] { 1 };
                        // The unload uses the full lower Z as its base height, 80 past the
                        // grip-move target.
                        pppp.basezAxisVal = (float)pipetteManager.TcLowPosition.Z;
                        rrr = axes.UnloadTips(pppp);
                        MessageBox.Show($"执行1Unload tips 成功？{rrr}");
                        xPos2 = axes.GetAxisByType("X").CurPos;
                        zPos2 = axes.GetAxisByType("Z").CurPos;


                        axes.GetAxisByType("X").CurPos = xPos2;
                        axes.GetAxisByType("Z").CurPos = zPos2;
                    }


                    // Re-entering the lock already held by this thread does not block, because C#
                    // locks are re-entrant.
                    lock (axes)
                    {
                        axes.CurrentMoveArmID = -1;
                        axes.CurrentActionType = -1;
                    }
                }
            });
            // Only one task exists, so this waits for the arm-1 sequence. The config is saved and
            // the manager paused only after that sequence ends.
            await Task.WhenAll(t1);
            pipetteManager.SavePipetteConfig2();
            pipetteManager.Pause();
        }
    }
}
