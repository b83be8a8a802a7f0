/*
 * Two button handlers run a four-corner calibration routine. Each one reads a calibration record
 * from the CSV path in uplocalInput, asks for confirmation and loads a tray. Then, for a
 * user-chosen number of rounds, it calls UnloadTipsMWH at the four corners of the rectangle
 * spanned by axis_x1/axis_x2 and axis_y1/axis_y2. The channel A results are run through
 * XYZTransfer_cal twice and written to a dated CSV under CSVData/Calib in the application folder.
 * doBeginUploadCalib checks the tip rack after each round, while doBeginUploadCalibUnload first
 * loads tips and positions the head, checks an unlock state each round, and at the end lifts Z and
 * unloads the tips. Both close the progress dialog, offer to repeat by calling themselves again,
 * and log any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Common;
using DriverLib.Engine;
using Newtonsoft.Json;
using PropertyChanged;

namespace DriverTest.UIView;

public partial class DeviceCalibrationLite : UserControl
{
    private async void doBeginUploadCalib(object sender, RoutedEventArgs e)
    {
        try
        {
            // Only a blank or whitespace path is rejected here; an unreadable file fails in
            // CSV2Class below and ends in the catch block.
            if (uplocalInput.Text.Trim() == "")
            {
                MessageBox.Show("请输入校准文件路径!");
                return;
            }
            string calibpath = uplocalInput.Text;
            // The record is read before the confirmation prompt, so a bad file fails before any
            // hardware moves.
            CalibDeviceLiteUP_D CalibDeviceLiteUP_D = Deserialize.CSV2Class<CalibDeviceLiteUP_D>(calibpath);
            MessageBoxResult result;
            result = MessageBox.Show("开始校准", "", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                // A non-numeric entry makes float.Parse throw, which aborts the run before the
                // dialog opens; lineType changes only when the value equals 0.1f exactly and is
                // otherwise left as it was.
                float zxisval = float.Parse(axis_z2_input.Text);
                if (zxisval == 0.1f) lineType = 2;
                uiProcessDialog.IsOpen = true;
                int channelCount = int.Parse(ChannelCount5.Text);
                // The tray is loaded once and reused by every round of the loop.
                Trays trays = await gModule.loadTray(1, channelCount);
                await Task.Delay(10);
                // If uplcanCount is zero or less, no round runs and no file is written, but the
                // repeat prompt still appears.
                for (int i = 0; i < this.uplcanCount.Value; i++)
                {
                    // Corner 1 (x1, y1); the four calls visit (x1,y1), (x2,y1), (x2,y2), (x1,y2)
                    // in order, with Z values and channel unchanged.
                    UnloadTipsMParamWH par = new()
                    {
                        xAxisVal = CalibDeviceLiteUP_D.axis_x1,
                        yAxisVal = CalibDeviceLiteUP_D.axis_y1,
                        zAxisVal = [CalibDeviceLiteUP_D.axis_z2],
                        channelCount = channelCount,
                        channelId = [CalibDeviceLiteUP_D.channel],
                        basezAxisVal = CalibDeviceLiteUP_D.axis_z1
                    };
                    // Only the Channel.A entry of each result is used below; if it is missing, the
                    // indexer throws and the run ends in the catch block.
                    Dictionary<Channel, xy2d> xy2d1 = await gModule.UnloadTipsMWH(trays, par);

                    par = new()
                    {
                        xAxisVal = CalibDeviceLiteUP_D.axis_x2,
                        yAxisVal = CalibDeviceLiteUP_D.axis_y1,
                        zAxisVal = [CalibDeviceLiteUP_D.axis_z2],
                        channelCount = channelCount,
                        channelId = [CalibDeviceLiteUP_D.channel],
                        basezAxisVal = CalibDeviceLiteUP_D.axis_z1
                    };
                    Dictionary<Channel, xy2d> xy2d2 = await gModule.UnloadTipsMWH(trays, par);

                    par = new()
                    {
                        xAxisVal = CalibDeviceLiteUP_D.axis_x2,
                        yAxisVal = CalibDeviceLiteUP_D.axis_y2,
                        zAxisVal = [CalibDeviceLiteUP_D.axis_z2],
                        channelCount = channelCount,
                        channelId = [CalibDeviceLiteUP_D.channel],
                        basezAxisVal = CalibDeviceLiteUP_D.axis_z1
                    };
                    Dictionary<Channel, xy2d> xy2d3 = await gModule.UnloadTipsMWH(trays, par);

                    par = new()
                    {
                        xAxisVal = CalibDeviceLiteUP_D.axis_x1,
                        yAxisVal = CalibDeviceLiteUP_D.axis_y2,
                        zAxisVal = [CalibDeviceLiteUP_D.axis_z2],
                        channelCount = channelCount,
                        channelId = [CalibDeviceLiteUP_D.channel],
                        basezAxisVal = CalibDeviceLiteUP_D.axis_z1
                    };
                    Dictionary<Channel, xy2d> xy2d4 = await gModule.UnloadTipsMWH(trays, par);
                    DateTime dateTime = DateTime.Now;
                    // The parent folder is ensured before its Calib subfolder.
                    FolderHelper.CheckFolder($"{AppDomain.CurrentDomain.BaseDirectory}/CSVData/");
                    FolderHelper.CheckFolder($"{AppDomain.CurrentDomain.BaseDirectory}/CSVData/Calib");
                    // The name holds the date and the round number, so round 2 of a run writes
                    // "..._2.csv" and a later run on the same day reuses the same names.
                    string filepath = $"{AppDomain.CurrentDomain.BaseDirectory}/CSVData/Calib/设备标定_搬运_{dateTime.Year}年{dateTime.Month}月{dateTime.Day}日_{i + 1}.csv";

                    // The last constructor argument numbers the corners 1 to 4 in the order they
                    // were visited.
                    List<XYZTransCalibData> datalist =
                    [
                        new(CalibDeviceLiteUP_D, xy2d1[Channel.A], 1),
                        new(CalibDeviceLiteUP_D, xy2d2[Channel.A], 2),
                        new(CalibDeviceLiteUP_D, xy2d3[Channel.A], 3),
                        new(CalibDeviceLiteUP_D, xy2d4[Channel.A], 4)
                    ];
                    // Each XYZTransfer_cal call returns a list that replaces datalist, so axis
                    // index 0 is processed with 0.21 first, then axis index 2 with the user's z
                    // value.
                    datalist = HardAndCalibraSys.Instance.getMachineCalibSys().XYZTransfer_cal(datalist, 0, 0.21f);
                    datalist = HardAndCalibraSys.Instance.getMachineCalibSys().XYZTransfer_cal(datalist, 2, zxisval);
                    Serialize.List2CSV(datalist, filepath);
                    // par at this point holds the corner 4 parameters, so only that corner is
                    // serialized into the log.
                    LogHelper.logInfo($"开始一次搬运设备标定{ChannelCount5.Text}通道：{JsonConvert.SerializeObject(par)}");
                    // ForAll runs in parallel, so log lines for different channels may appear in
                    // any order.
                    xy2d1.AsParallel().ForAll(p => LogHelper.logInfo($"xy2d1{p.Key.ToString()}：X:{p.Value.x},Y:{p.Value.y}"));
                    xy2d2.AsParallel().ForAll(p => LogHelper.logInfo($"xy2d2{p.Key.ToString()}：X:{p.Value.x},Y:{p.Value.y}"));
                    xy2d3.AsParallel().ForAll(p => LogHelper.logInfo($"xy2d3{p.Key.ToString()}：X:{p.Value.x},Y:{p.Value.y}"));
                    xy2d4.AsParallel().ForAll(p => LogHelper.logInfo($"xy2d4{p.Key.ToString()}：X:{p.Value.x},Y:{p.Value.y}"));

                    // WaitOne blocks the calling thread until mMoveFinish is signaled, so the tip
                    // check below runs only after motion has finished.
                    gModule.mMoveFinish.WaitOne();
                    // GetNoTipsHole runs with a limit of 10 and false as the fallback result, so a
                    // timeout is treated the same as having no tips left.
                    var GetNoTipsHoleResult = await Adpter.RunCallFuncWithTimeoutAsync(gDevice.getTrayDriver(trays)[DriverLib.DataType.PointInstrument.RackType.RackTip].GetNoTipsHole, 10, false);
                    if (!GetNoTipsHoleResult.target)
                    {
                        // The reset controls are shown and a warning appears, but the loop goes on
                        // with the next round.
                        ResetBox.Visibility = Visibility.Visible;
                        MessageBox.Show($"吸头座无新吸头了！");
                    }
                    await Task.Delay(1000);
                }

            }
            // Reached on both OK and Cancel, so the dialog is closed either way.
            uiProcessDialog.IsOpen = false;
            if (result == MessageBoxResult.OK)
            {
                string[] options = ["否", "是"];
                // A repeat happens only when the prompt returns true and the second option was
                // chosen.
                if (PanelOp.ShowOp("弹窗提示", $"设备标定完成，是否重复进行？", options, out string select))
                {
                    if (select == "是")
                    {
                        // The call is not awaited: it starts a fresh run with its own file read
                        // and confirmation, and this call returns.
                        doBeginUploadCalib(sender, e);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // The dialog is closed here too, so a failure partway through a round does not leave
            // it open.
            uiProcessDialog.IsOpen = false;
            LogHelper.logError(ex, memberName: "doBeginUploadCalib");
        }
    }

    private async void doBeginUploadCalibUnload(object sender, RoutedEventArgs e)
    {
        try
        {
            if (uplocalInput.Text.Trim() == "")
            {
                MessageBox.Show("请输入校准文件路径!");
                return;
            }
            string calibpath = uplocalInput.Text;
            CalibDeviceLiteUP_D CalibDeviceLiteUP_D = Deserialize.CSV2Class<CalibDeviceLiteUP_D>(calibpath);
            MessageBoxResult result;
            result = MessageBox.Show("开始校准", "", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                // This variant reads its own z and channel-count inputs, and the same parsing and
                // lineType rules apply.
                float zxisval = float.Parse(axis_z2_input2.Text);
                if (zxisval == 0.1f) lineType = 2;
                uiProcessDialog.IsOpen = true;
                int channelCount = int.Parse(ChannelCount6.Text);
                Trays trays = await gModule.loadTray(1, channelCount);
                await Task.Delay(10);
                // Tips are loaded once with loadConfig 2 before any round and unloaded only after
                // the last one.
                Load_TipsMParamWH load_TipsMParamWH = new Load_TipsMParamWH
                {
                    loadConfig = 2,
                    channelCount = channelCount,
                };

                await gModule.LoadTipsMWH(gDevice.getTrayDriver(trays)[DriverLib.DataType.PointInstrument.RackType.RackTip], load_TipsMParamWH);
                // X, Y and Z move together at speed 50 to the first corner at base height axis_z1.
                await gDevice.moveWH(new AxisValue[] {
                                new(Axis.A1, CalibDeviceLiteUP_D.axis_x1),
                                new(Axis.A2, CalibDeviceLiteUP_D.axis_y1),
                               new(Axis.A3, CalibDeviceLiteUP_D.axis_z1) },
                                new Speed[] { new(Axis.A1, 50), new(Axis.A2, 50), new(Axis.A3, 50) });
                // Z is lowered to axis_z2 in a separate move, so it descends only after the XY
                // positioning has finished.
                await gDevice.moveWH(new AxisValue[] { new(Axis.A3, CalibDeviceLiteUP_D.axis_z2) }, new Speed[] { new(Axis.A3, 50) });

                for (int i = 0; i < this.downcanCount.Value; i++)
                {
                    // This check runs at the start of every round; on false, the method returns
                    // without lifting Z, unloading tips or offering a repeat.
                    var ispackup = await Misc.CheckIntrumentIsUnlockAsync();
                    if (!ispackup)
                    {
                        uiProcessDialog.IsOpen = false;
                        return;
                    }
                    DateTime dateTime = DateTime.Now;
                    FolderHelper.CheckFolder($"{AppDomain.CurrentDomain.BaseDirectory}/CSVData/");
                    FolderHelper.CheckFolder($"{AppDomain.CurrentDomain.BaseDirectory}/CSVData/Calib");
                    // The file name differs from the upload variant's, so the two routines never
                    // write to the same file.
                    string filepath = $"{AppDomain.CurrentDomain.BaseDirectory}/CSVData/Calib/设备标定_抓取_{dateTime.Year}年{dateTime.Month}月{dateTime.Day}日_{i + 1}.csv";

                    UnloadTipsMParamWH par = new()
                    {
                        xAxisVal = CalibDeviceLiteUP_D.axis_x1,
                        yAxisVal = CalibDeviceLiteUP_D.axis_y1,
                        zAxisVal = [CalibDeviceLiteUP_D.axis_z2],
                        channelCount = channelCount,
                        channelId = [CalibDeviceLiteUP_D.channel],
                        basezAxisVal = CalibDeviceLiteUP_D.axis_z1
                    };
                    Dictionary<Channel, xy2d> xy2d1 = await gModule.UnloadTipsMWH(trays, par);

                    par = new()
                    {
                        xAxisVal = CalibDeviceLiteUP_D.axis_x2,
                        yAxisVal = CalibDeviceLiteUP_D.axis_y1,
                        zAxisVal = [CalibDeviceLiteUP_D.axis_z2],
                        channelCount = channelCount,
                        channelId = [CalibDeviceLiteUP_D.channel],
                        basezAxisVal = CalibDeviceLiteUP_D.axis_z1
                    };
                    Dictionary<Channel, xy2d> xy2d2 = await gModule.UnloadTipsMWH(trays, par);

                    par = new()
                    {
                        xAxisVal = CalibDeviceLiteUP_D.axis_x2,
                        yAxisVal = CalibDeviceLiteUP_D.axis_y2,
                        zAxisVal = [CalibDeviceLiteUP_D.axis_z2],
                        channelCount = channelCount,
                        channelId = [CalibDeviceLiteUP_D.channel],
                        basezAxisVal = CalibDeviceLiteUP_D.axis_z1
                    };
                    Dictionary<Channel, xy2d> xy2d3 = await gModule.UnloadTipsMWH(trays, par);

                    par = new()
                    {
                        xAxisVal = CalibDeviceLiteUP_D.axis_x1,
                        yAxisVal = CalibDeviceLiteUP_D.axis_y2,
                        zAxisVal = [CalibDeviceLiteUP_D.axis_z2],
                        channelCount = channelCount,
                        channelId = [CalibDeviceLiteUP_D.channel],
                        basezAxisVal = CalibDeviceLiteUP_D.axis_z1
                    };
                    Dictionary<Channel, xy2d> xy2d4 = await gModule.UnloadTipsMWH(trays, par);

                    List<XYZTransCalibData> datalist =
                    [
                        new(CalibDeviceLiteUP_D, xy2d1[Channel.A], 1),
                        new(CalibDeviceLiteUP_D, xy2d2[Channel.A], 2),
                        new(CalibDeviceLiteUP_D, xy2d3[Channel.A], 3),
                        new(CalibDeviceLiteUP_D, xy2d4[Channel.A], 4)
                    ];
                    datalist = HardAndCalibraSys.Instance.getMachineCalibSys().XYZTransfer_cal(datalist, 0, 0.21f);
                    datalist = HardAndCalibraSys.Instance.getMachineCalibSys().XYZTransfer_cal(datalist, 2, zxisval);
                    Serialize.List2CSV(datalist, filepath);
                    LogHelper.logInfo($"开始一次搬运设备标定{ChannelCount6.Text}通道：{JsonConvert.SerializeObject(par)}");
                    xy2d1.AsParallel().ForAll(p => LogHelper.logInfo($"xy2d1{p.Key.ToString()}：X:{p.Value.x},Y:{p.Value.y}"));
                    xy2d2.AsParallel().ForAll(p => LogHelper.logInfo($"xy2d2{p.Key.ToString()}：X:{p.Value.x},Y:{p.Value.y}"));
                    xy2d3.AsParallel().ForAll(p => LogHelper.logInfo($"xy2d3{p.Key.ToString()}：X:{p.Value.x},Y:{p.Value.y}"));
                    xy2d4.AsParallel().ForAll(p => LogHelper.logInfo($"xy2d4{p.Key.ToString()}：X:{p.Value.x},Y:{p.Value.y}"));
                }
                // After the last round, Z is raised to -15800 at speed 60 before the tips are
                // unloaded.
                await gDevice.moveWH(new AxisValue[] { new(Axis.A3, -15800) },
                                new Speed[] { new(Axis.A3, 60) });
                await gModule.UnLoadTipsMWH(gDevice.getTrayDriver(trays)[DriverLib.DataType.PointInstrument.RackType.RackTip]);
            }
            uiProcessDialog.IsOpen = false;
            if (result == MessageBoxResult.OK)
            {
                string[] options = ["否", "是"];
                if (PanelOp.ShowOp("弹窗提示", $"设备标定完成，是否重复进行？", options, out string select))
                {
                    if (select == "是")
                    {
                        doBeginUploadCalibUnload(sender, e);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            uiProcessDialog.IsOpen = false;
            LogHelper.logError(ex, memberName: "doBeginUploadCalibUnload");
        }
    }
}
