/*
 * Event handlers for a calibration control. Each one opens a parameter dialog, copies the dialog's
 * control values into a parameter object and, when the user confirms, runs one instrument action
 * through MethodAction.Instance on a thread-pool task. The range-measurement and tip-loading
 * handlers call DistanceMeasure. They decode position and rotation readings from
 * machine.ReadSensor.CommunicationData and append a MachineConst view to MachineConstPanel. Tip
 * loading chains the measurement before LoadTip, and LoadTip runs only if the measurement passed
 * or was skipped.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverManager;
using System;
using System.Linq;
using System.Threading.Tasks;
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
        /// Measures with the parameters entered on 子页面9 and shows the decoded readings, or all
        /// zeros when the measurement does not pass.
        /// </summary>
        private async void cmd_测距(object sender, RoutedEventArgs e)
        {
            var expender = await SamplingExpander.ShowDialog(子页面9,
                 "超声");
            HxResult result = HxResult.Passed();
            // Only an explicit true continues; a false or null dialog result ends the handler
            // without sending anything.
            if (expender == true)
            {
                UltrasonicMParam param = new UltrasonicMParam();
                param.Ultrason = 超声_序.Value;
                param.FramesNum = 箱子类型(超声).Y;
                param.FramesType = 超声_种.Value;
                var panel = this.MachineConstPanel;
                // The blocking call runs off the UI thread. result is written inside the lambda
                // and read only after the await, so the check below sees the call's outcome.
                await Task.Run(() =>
                {
                    result = MethodAction.Instance.DistanceMeasure(param);
                });
                MachineConstTable machine_const = new MachineConstTable();
                machine_const.ToolID = (int)超声.Value;
                if (result.Result == ResultType.Pass)
                {
                    // i is the number of 物料_列表 entries, and every offset below is shifted by 2*i
                    // bytes. The first entry's Name is used, so an empty list throws here.
                    int i = 物料_列表.All().Count;
                    machine_const.ToolName = 物料_列表.All()[0].Name;

                    // Each 32-bit value is read at 0, 4 and 8 plus the shift, then integer-divided
                    // by 10, which truncates toward zero. A raw 1234 becomes 123 and -15 becomes
                    // -1. With i = 2 the offsets are 4, 8 and 12.
                    machine_const.X = (int)(System.BitConverter.ToInt32(machine.ReadSensor.CommunicationData, 0 + 2 * i) / 10);
                    machine_const.Y = (int)(System.BitConverter.ToInt32(machine.ReadSensor.CommunicationData, 4 + 2 * i) / 10);
                    machine_const.Z = (int)(System.BitConverter.ToInt32(machine.ReadSensor.CommunicationData, 8 + 2 * i) / 10);

                    // Rotation values are 16-bit reads at 16, 20 and 24 plus the same shift, also
                    // divided by 10. With i = 2 these are 20, 24 and 28.
                    machine_const.X_r = (int)(System.BitConverter.ToInt16(machine.ReadSensor.CommunicationData, 16 + 2 * i) / 10);
                    machine_const.Y_r = (int)(System.BitConverter.ToInt16(machine.ReadSensor.CommunicationData, 20 + 2 * i) / 10);
                    machine_const.Z_r = (int)(System.BitConverter.ToInt16(machine.ReadSensor.CommunicationData, 24 + 2 * i) / 10);
                }
                else
                {
                    machine_const.X = 0;
                    machine_const.Y = 0;
                    machine_const.Z = 0;

                    machine_const.X_r = 0;
                    machine_const.Y_r = 0;
                    machine_const.Z_r = 0;
                }
                // A view is appended on every confirmed run, pass or fail, so the panel gains one
                // entry per measurement.
                panel.Children.Add(new UI.Views.MachineConst(machine_const));

            }
        }

        /// <summary>
        /// This handler confirms the load-tips dialog, optionally measures the tip box, then loads
        /// tips.
        /// </summary>
        private async void cmd_加载吸头(object sender, RoutedEventArgs e)
        {
            var expender = await SamplingExpander.ShowDialog(子页面3,
                  "加载吸头");
            HxResult result = HxResult.Passed();
            if (expender == true)
            {
                LoadTipsMParamWH param = new LoadTipsMParamWH();
                param.TiphDepth = 吸头探针推进深度.Value;
                param.Kosnyv = 吸头出现查找.Value;
                param.GripperTip = 吸头_序.Value;

                // Both helpers take the 加载吸头 control. X of 枪头盒子开盖 becomes FramesNum and Y becomes
                // FramesType.
                param.TipWasteType = 废枪头类型(加载吸头).Value;

                param.FramesNum = 枪头盒子开盖(加载吸头).X;
                param.FramesType = 枪头盒子开盖(加载吸头).Y;

                param.Executedly1 = 检查夹枪_时.Value;
                param.Executednum1 = 检查夹枪_次.Value;

                param.Reversalnum = 抓手晃动_次.Value;
                param.Rotationm = 抓手晃动方向.Value;
                DebugLog("枪头盒子加载枪头参数", param);
                // The measurement reuses the tip box's frame values with Ultrason fixed at 0.
                UltrasonicMParam ultrasonic = new UltrasonicMParam()
                {
                    Ultrason = 0,
                    FramesNum = param.FramesNum,
                    FramesType = param.FramesType,
                };
                // The box is measured only when Kosnyv is 1. Otherwise result stays Passed and
                // LoadTip runs directly.
                if (param.Kosnyv == 1)
                {
                    var panel = this.MachineConstPanel;
                    await Task.Run(() =>
                    {
                        result = MethodAction.Instance.DistanceMeasure(ultrasonic);
                    });
                    MachineConstTable machine_const = new MachineConstTable();

                    // These offsets carry no list shift, so they are 0, 4, 8 and 16, 20, 24. On
                    // failure the table is still added, with none of these fields set.
                    if (result.Result == ResultType.Pass)
                    {
                        machine_const.X = (int)(BitConverter.ToInt32(machine.ReadSensor.CommunicationData, 0 + 2 * 0) / 10);
                        machine_const.Y = (int)(BitConverter.ToInt32(machine.ReadSensor.CommunicationData, 4 + 2 * 0) / 10);
                        machine_const.Z = (int)(BitConverter.ToInt32(machine.ReadSensor.CommunicationData, 8 + 2 * 0) / 10);

                        machine_const.X_r = (int)(BitConverter.ToInt16(machine.ReadSensor.CommunicationData, 16 + 2 * 0) / 10);
                        machine_const.Y_r = (int)(BitConverter.ToInt16(machine.ReadSensor.CommunicationData, 20 + 2 * 0) / 10);
                        machine_const.Z_r = (int)(BitConverter.ToInt16(machine.ReadSensor.CommunicationData, 24 + 2 * 0) / 10);
                    }

                    panel.Children.Add(new UI.Views.MachineConst(machine_const));

                }
                // If the measurement failed, execution stops here and no tips are loaded.
                if (result.Result == ResultType.Pass)
                {
                    await Task.Run(() =>
                    {
                        result = MethodAction.Instance.LoadTip(param);
                    });
                }
            }
        }

        /// <summary>
        /// Unloads tips using the frame from 废枪头盒子开盖, with X as FramesNum and Y as FramesType. The
        /// gripper check, shake and position-offset values come from the _1 controls, and UnloadTip
        /// runs off the UI thread.
        /// </summary>
        private async void cmd_卸载吸头(object sender, RoutedEventArgs e)
        {
            var expender = await SamplingExpander.ShowDialog(子页面5,
         "卸载吸头");
            HxResult result = HxResult.Passed();
            if (expender == true)
            {
                UnloadTipsMParamWH param = new UnloadTipsMParamWH();
                param.GripperTip = 吸头_序_1.Value;
                param.FramesNum = 废枪头盒子开盖.X;
                param.FramesType = 废枪头盒子开盖.Y;

                param.Executedly1 = 检查夹枪_时_1.Value;
                param.Executednum1 = 检查夹枪_次_1.Value;

                param.Reversalnum = 抓手晃动_次_1.Value;
                param.Rotationm = 抓手晃动方向_1.Value;
                param.Lossoffset = 掉枪位置偏移_1.Value;

                await Task.Run(() =>
                {
                    result = MethodAction.Instance.UnloadTip(param);
                });
            }
        }

        /// <summary>
        /// Picks a rack position: 夹具架_列 becomes FramesNum, 夹具架_行 becomes Framesname, and the rack
        /// type comes from 架子参数(夹具架).Y. Choice then runs off the UI thread.
        /// </summary>
        private async void cmd_夹取塔架(object sender, RoutedEventArgs e)
        {
            var expender = await SamplingExpander.ShowDialog(子页面8,
          "夹取塔架");
            HxResult result = HxResult.Passed();
            if (expender == true)
            {
                ChoiceMParamWH param = new ChoiceMParamWH();
                param.FramesNum = 夹具架_列.Value;
                param.Framesname = 夹具架_行.Value;
                param.FramesType = 架子参数(夹具架).Y;

                param.Executedly1 = 检查夹枪_时_2.Value;
                param.Executednum1 = 检查夹枪_时_2.Value;

                param.Reversalnum = 抓手晃动_次_2.Value;
                param.Rotationm = 抓手晃动方向_2.Value;

                await Task.Run(() =>
                {
                    result = MethodAction.Instance.Choice(param);
                });
            }
        }
    }
}
