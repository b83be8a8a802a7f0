/*
 * Partial WPF calibration control code that connects buttons to gripper Z offsets, gripper open
 * and close, rotate-station moves, tip load and unload, lid opening and code scanning. Most
 * handlers pass an async lambda to InvokeUI, run the blocking engine call inside Task.Run and log
 * the outcome through PubOperate.WriteAction, using HxResult as a success flag. Several moves
 * first go to a named reference point resolved by PositionCoord.FormatPosition from
 * ArmCoordinateBean, then to a target offset by TestRotateX, TestRotateY and RotateZrest. Those
 * TestRotate fields are shared state: reset, the J160/J370 buttons and GripperAutoCompensate write
 * them, and the rotate, unload and lid-opening moves read them.
 */
using PropertyChanged;
using System.Windows.Controls;
using System;
using DriverManager;
using DriverTest.UIView;
using System.Threading.Tasks;
using DriverLib.Engine;
using System.Windows;
using System.Windows.Controls.WpfPropertyGrid;
using DriverTest.UIView.Common;
using Newtonsoft.Json;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        #region GripperZ



        public void OriginX1Y1GripperZ()
        {
            
            // Resolves the GripperZ point X3Y15 and moves there synchronously; the returned result
            // is not read, so callers such as LoadOne_B_Click carry on whatever the outcome.
            PositionCoord coordX3Y15 = PositionCoord.FormatPosition(ArmCoordinateBean, "GripperZ", "X3Y15");
            PubOperate.WriteAction("GripperZ", "走位移到X3Y15");
            HxResult TransferRes = PubMaterEngine.Choice(new ChoiceMParamWH(coordX3Y15));
        }

        /// <summary>
        /// 设置夹爪局部坐标Z
        /// </summary>
        private void Button_Click_SetZSafe(object? sender, RoutedEventArgs e)
        {
            // Without a Z value there is nothing to store, so the handler returns before building
            // any entry.
            if (GripperZSet == null) return;
            MachineBase.LocalOffsetInfo? zoffeset = null;
            InvokeUI(async () =>
            {
                // Index 49 builds the entry remarked as the Z gripper safe position and index 48
                // the experiment-vessel entry; any other index leaves zoffeset null, and the check
                // below then skips saving.
                if (LocationZComboBox.SelectedIndex == 49)
                {
                    zoffeset = new MachineBase.LocalOffsetInfo()
                    {
                        Offset = new System.Windows.Point(GripperZSafeX, GripperZSafeY),
                        OffsetZ = GripperZSet.Value,
                        RotateTheta = 0,
                        ShowInMap = true,
                        Remark = "Z轴抓手安全"
                    };
                }
                else if (LocationZComboBox.SelectedIndex == 48)
                {
                    zoffeset = new MachineBase.LocalOffsetInfo()
                    {
                        Offset = new System.Windows.Point(GripperZVesselX, GripperZVesselY),
                        OffsetZ = GripperZSet.Value,
                        RotateTheta = 0,
                        ShowInMap = true,
                        Remark = "Z轴抓手实验容器"
                    };
                }
                if (zoffeset != null && PubMaterEngine != null)
                {
                    // The engine call runs off the UI thread; true is logged as a new setting,
                    // false with the message that an existing entry was updated.
                    bool IsFlag = await Task.Run(() => PubMaterEngine.JoMachine.SetOrUpdateLocalOffset(zoffeset));
                    PubOperate.WriteAction(IsFlag ? "设置成功" : "已存在，更新设置");
                }


            });

        }
        /// <summary>
        /// Reads nothing from the device: it only zeroes the X/Y fields of whichever entry the
        /// combo box currently selects, using the same 49/48 mapping as the set handler.
        /// </summary>
        private void ZGripper_Get_Click(object sender, RoutedEventArgs e)
        {
            InvokeUI(() =>
            {
                if (LocationZComboBox.SelectedIndex == 49)
                {
                    GripperZSafeX = 0;
                    GripperZSafeY = 0;
                }
                else if (LocationZComboBox.SelectedIndex == 48)
                {
                    GripperZVesselX = 0;
                    GripperZVesselY = 0;
                }
            });
        }
        private void ZGripper_Set_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion
        #region 抓手和自旋转
        public void OriginX1Y1RotateGripper()
        {
      
                // Moves to the RotateGripper point X15Y15; the variable name does not match the
                // point used.
                PositionCoord coordX1Y1 = PositionCoord.FormatPosition(ArmCoordinateBean, "RotateGripper", "X15Y15");
                PubOperate.WriteAction("RotateGripper", "走位移到15-15");
                HxResult TransferRes = PubMaterEngine.Choice(new ChoiceMParamWH(coordX1Y1));
        
        }
        /// <summary>
        /// 按键点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenGripper_B_Click(object? sender, RoutedEventArgs e)
        {
           
            InvokeUI(async () =>
            {
                // Opening passes only the command, while closing below adds a target position and
                // fixed extra arguments.
                bool IsFlag =await Task.Run(() => JoRotateGripper.Rotate(DynamicCMD.Device_OpenGripper));
                PubOperate.WriteAction(IsFlag ? "打开夹爪,成功" : "打开夹爪,失败");
            });

        }
        /// <summary>
        /// 按键点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseGripper_B_Click(object? sender, RoutedEventArgs e)
        {
            InvokeUI(async () =>
            {
                // CloseGripperPosition is read when the task starts, so a value edited during the
                // call is not picked up.
                bool IsFlag = await Task.Run(() => JoRotateGripper.Rotate(DynamicCMD.Device_CloseGripper, CloseGripperPosition, 100, 0f, 60));
                PubOperate.WriteAction(IsFlag ? "关闭夹爪,成功" : "关闭夹爪,失败");
            });

        }
        #endregion

        #region 抓手探板本体校准




        public void OriginX1Y1RotateLoad()
        {
      
                // Rotate X1Y1 is the reference point used before the rotate move, lid opening and
                // auto compensation.
                PositionCoord coordX1Y1 = PositionCoord.FormatPosition(ArmCoordinateBean, "Rotate", "X1Y1");
                PubOperate.WriteAction("Rotate", "走位移到X1Y1");
                HxResult TransferRes = PubMaterEngine.Choice(new ChoiceMParamWH(coordX1Y1));
      
        }
        private void ResetCoordR1_Click(object? sender, RoutedEventArgs e)
        {
            InvokeUI(() =>
            {
                // With both fields zero, the next rotate or unload target uses a zero X/Y offset.
                TestRotateX = 0;
                TestRotateY = 0;
            });
        }

        private void J160_Auto_Get_Click(object sender, RoutedEventArgs e)
        {
            InvokeUI(() =>
            {
                // Copies the J160 offsets as they are, unlike GripperAutoCompensate, which rounds
                // them to one decimal.
                TestRotateX = J160TestRotateOffset.H160X;
                TestRotateY = J160TestRotateOffset.H160Y;
            });
        }
        private void J370_Auto_Get_Click(object sender, RoutedEventArgs e)
        {
            InvokeUI(() =>
            {
                TestRotateX = J370TestRotateOffset.H370X;
                TestRotateY = J370TestRotateOffset.H370Y;
            });
        }

        /// <summary>
        /// 加载按键事件
        /// </summary>
        private void LoadOne_B_Click(object? sender, RoutedEventArgs e)
        {
            InvokeUI(async () =>
            {
                // The GripperZ reference move runs synchronously on the UI context before the tip
                // load starts; LoadCupCount is cast to int for SetTipCounts.
                OriginX1Y1GripperZ();
                HxResult result = await Task.Run(() => PubMaterEngine.LoadTip(new LoadTipsMParamWH() { ArmCoordinate = ArmCoordinateBean, SetTipCounts = (int)CacheTip.LoadCupCount }));
                PubOperate.WriteAction(result ? "加载吸头成功" : "加载吸头失败");
            });

        }
        private void TipTest_B_Click(object? sender, RoutedEventArgs e)
        {
            InvokeUI(async () =>
            {
                // Same load as above but in single-pick mode at TestTipIndex, and without the
                // GripperZ reference move first.
                HxResult result = await Task.Run(() => PubMaterEngine.LoadTip(new LoadTipsMParamWH() { ArmCoordinate = ArmCoordinateBean, SetTipCounts = (int)CacheTip.LoadCupCount, IfUseSinglePickTip = true, UseSinglePickTipIndex = TestTipIndex }));
                PubOperate.WriteAction(result ? "加载单个吸头成功" : "加载单个吸头失败");

            });
        }

        /// <summary>
        /// 自旋转测试
        /// </summary>
        private void RotateBtn_Click(object? sender, RoutedEventArgs e)
        {
            InvokeUI( async () =>
            {
                OriginX1Y1RotateLoad();
                // The target combines ArmCoordinateBean with the X/Y offset through
                // PositionCoord's / operator and with RotateZrest through *; the same expression
                // appears in TestMoveRotate, UnloadOne_B_Click and GripperAutoCompensate, so they
                // must change together.
                HxResult result = await Task.Run(() => PubMaterEngine.Choice(new ChoiceMParamWH() { ArmCoordinate = ArmCoordinateBean / new PositionCoord() { X = TestRotateX, Y = TestRotateY, Z = 0 } * new PositionCoord() { Z = RotateZrest } }));
                PubOperate.WriteAction(result ? "自旋转移成功" : "自旋转移失败");
            });
           
        }

        /// <summary>
        /// 用于测试夹具局部坐标测试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonTestRotate_Click_SetB(object? sender, RoutedEventArgs e)
        {
            //先吸板
            InvokeUI( async () =>
            {
                PositionCoord coordX1Y1 = PositionCoord.FormatPosition(ArmCoordinateBean, "Rotate", "X3Y5");
                // The first move to Rotate X3Y5 extends Z as its start work, using the first arm's
                // extend pulses; the second move to the same point, which shrinks Z as its end
                // work, runs only if the first succeeded.
                HxResult r = await Task.Run(() => PubMaterEngine.Choice(new ChoiceMParamWH(coordX1Y1), startwork: async () => await PubMaterEngine.ExtendPulseZAsync(CacheTip.ARMS[0].ExtendPulsZ, MotorZActionEnum.单轴)));
                if (r)
                {
                    await Task.Run(() => PubMaterEngine.Choice(new ChoiceMParamWH(coordX1Y1), endwork: async () => await PubMaterEngine.ShrinkPulseZAsync(CacheTip.ARMS[0].ShrinkPulsZ, MotorZActionEnum.单轴)));
                }

            });



        }


        private void TestMoveRotate()
        {
            // Runs synchronously and its result is discarded; OpenHeat_Click calls it on the UI
            // context between the reference move and the lid command.
            HxResult result = PubMaterEngine.Choice(new ChoiceMParamWH() { ArmCoordinate = ArmCoordinateBean / new PositionCoord() { X = TestRotateX, Y = TestRotateY, Z = 0 } * new PositionCoord() { Z = RotateZrest } });
        }

        private void UnloadOne_B_Click(object? sender, RoutedEventArgs e)
        {
            InvokeUI(async () =>
            {
                // Unloads at the same offset target as the rotate test, so TestRotateX/Y must be
                // set before unloading.
                HxResult result = await Task.Run(() => PubMaterEngine.UnloadTip(new UnloadTipsMParamWH() { ArmCoordinate = ArmCoordinateBean/new PositionCoord() { X = TestRotateX,Y= TestRotateY ,Z=0}*new PositionCoord() { Z = RotateZrest } }));
                PubOperate.WriteAction(result ? "卸载吸头成功" : "卸载吸头失败");
            });
        }

        #endregion

        #region 开盖

        /// <summary>
        /// 开盖按键事件
        /// </summary>
        private void OpenHeat_Click(object sender, RoutedEventArgs e)
        {
            InvokeUI( async () =>
            {
                   OriginX1Y1RotateLoad();
                   TestMoveRotate();
                   // The machine and the current LoadCupCount are handed to the widget as an
                   // object array.
                   MachineBase? s = DriverManagerBase.BuildMachine();
                   short count = CacheTip.LoadCupCount;
                   // The direct cast throws InvalidCastException if cache_value_Widget holds any
                   // other type.
                   HxResult HxResult = ((DriverManager.Struct.ManualControl.ManualControl)cache_value_Widget).FitOnButtonClick(true, new object[] { s, count });
                   PubOperate.WriteAction(HxResult ? "开盖成功" : "开盖失败");
             
            });
        }

        #endregion


        /// <summary>
        /// 抓手自动补偿
        /// </summary>
        /// <param name="e"></param>
        public void GripperAutoCompensate(short e)
        {
            // A count equal to TotScanCount selects the J370 offsets; any other value selects
            // J160. Each is rounded to one decimal, so 12.34 becomes 12.3 before being stored as
            // float.
            if (e == TotScanCount)
            {
                InvokeUI(() =>
                {
                    TestRotateX = ((float)Math.Round(J370TestRotateOffset.H370X, 1));
                    TestRotateY = ((float)Math.Round(J370TestRotateOffset.H370Y, 1));
                });
            }
            else
            {
                InvokeUI(() =>
                {
                    TestRotateX = ((float)Math.Round(J160TestRotateOffset.H160X, 1));
                    TestRotateY = ((float)Math.Round(J160TestRotateOffset.H160Y, 1));
                });
            }


            // Order matters here: Z compensation, the Rotate X1Y1 reference move, the rotate move
            // to the offset target, then unload, which runs only when the rotate move succeeded.
            InvokeUI(async () =>
            {

                GripperZAutoCompensate();

                OriginX1Y1RotateLoad();

                // Uses the offsets just written by the InvokeUI calls above, with the same target
                // expression as RotateBtn_Click.
                HxResult result = await Task.Run(() => PubMaterEngine.Choice(new ChoiceMParamWH() { ArmCoordinate = ArmCoordinateBean / new PositionCoord() { X = TestRotateX, Y = TestRotateY, Z = 0 } * new PositionCoord() { Z = RotateZrest } }));
                PubOperate.WriteAction(result ? "自旋转移成功" : "自旋转移失败");
                if (result)
                {
                    HxResult result1 = await Task.Run(() => PubMaterEngine.UnloadTip(new UnloadTipsMParamWH() { ArmCoordinate = ArmCoordinateBean / new PositionCoord() { X = TestRotateX, Y = TestRotateY, Z = 0 } * new PositionCoord() { Z = RotateZrest } }));
                    PubOperate.WriteAction(result1 ? "卸载吸头成功" : "卸载吸头失败");
                }
            });

        }


        #region 读码器

        /// <summary>
        /// 读码器事件
        /// </summary>
        private void CodeScanningDevice_B_Click(object sender, RoutedEventArgs e)
        {

            // The scanner result for TotNullLiqFaluId is written straight to the action log.
            PubOperate.WriteAction(CodeScanningDevice(TotNullLiqFaluId));

        }
        #endregion


        #region UI事物处理

        #endregion
    }
}
