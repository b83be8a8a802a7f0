/*
 * Each handler builds an aspiration or tip-load parameter object, a task JSON, or both, from the
 * two arms' axis sets and the UI fields, and sends them to the device. The task path starts from a
 * literal JSON text and fills in any position and safe-range placeholders for arm 0 and arm 1. It
 * writes the command word, then the request, the two point sets and the JSON through
 * idAxis.SetOne, then command 19. The parameter path copies arm 0's X, Y, base Z and spread list
 * into a parameter object. It then runs PipettorRobot1.loadTips on a thread-pool task so the UI
 * thread is not blocked. test_20 also unloads tips, waits for idAxis.Task_return to turn true and
 * then starts the liquid-level check.
 */
using DriverLib.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using PropertyChanged;
using System.Net.Sockets;
using DriverManager;
using System.Windows.Controls.Primitives;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Threading;
using DriverLib;
using Log4NetFramework;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX
    /// </summary>
    /// 
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// Sends a touch-verification task named after the getoPosText entry, then runs a
        /// single-needle tip load using arm 0's positions, then fills grip parameters. The task is
        /// written to the device before the tip load starts, and any early return happens before
        /// the first SetOne.
        /// </summary>
        private async void test_18_Click(object sender, RoutedEventArgs e)
        {
            // text1 goes into the JSON literal as typed, both in taskName and in description; a
            // double quote in it breaks the JSON and makes JObject.Parse below throw, and this
            // handler has no try block.
            string text1 = getoPosText.Text;
            // SelectedIndex is -1 when nothing is selected, and it is used later as an index into
            // ArmIdList.
            int loadModel = loadModelcomboBox.SelectedIndex;
            //发送6Lua代码生成任务文件
            string jsonStr = @"{
                        ""taskName"": ""DT_0_0_Touch_test_"+ text1 + @""",
                        ""hardVersion"": ""Husky2s"",
                        ""description"": ""触点验证任务文件，触点["+ text1 + @"]"",
                        ""taskType"": ""CreateTask"",
                        ""trayType"": 1
                    }";
            // The driver IP and port in this map form the prefix of every typed key written below.
            IPMap head_P = TcpSetting.GetSetting().GetArmMapData();

            // P0 and P1 map a channel index to a point; each stays empty unless its arm's
            // PosEnable is set, and an empty map serializes as {}.
            Dictionary<int, Point3D> P0 = new Dictionary<int, Point3D>();
            Dictionary<int, Point3D> P1 = new Dictionary<int, Point3D>();
            // Spreadcount is the number of marked points for each arm, and it must match the
            // length of that arm's CurSpreadList.
            int Spreadcount0 = idAxis.GetAxisSet(0).Spreadcount;
            int Spreadcount1 = idAxis.GetAxisSet(1).Spreadcount;
            // The single-needle load below reads Spreadcount0 entries of arm 0's spread list even
            // when capture is off, so a shorter list stops the run before anything is sent.
            if (idAxis.GetAxisSet(0).CurSpreadList.Length < Spreadcount0)
            {
                MessageBox.Show("1#的针距解析长度与采集点标记不一致！请检查解析齿形格式");
                return;
            }
            // Arm 0 positions are used only when capture is enabled for it; every channel shares
            // the current X and Y, and only Z varies along the spread list.
            if (idAxis.GetAxisSet(0).PosEnable)
            {
                float xPos = idAxis.GetAxisSet(0).XaxisUp.CurPos;
                float yPos = idAxis.GetAxisSet(0).YaxisUp.CurPos;
                float zBasePos = idAxis.GetAxisSet(0).CurZBasePos;
                float[] spreadList = idAxis.GetAxisSet(0).CurSpreadList;
                // This test is for inequality, so with capture on, a spread list longer than the
                // marked count also stops the run.
                if (spreadList.Length != Spreadcount0)
                {
                    MessageBox.Show("1#的针距解析长度与采集点标记不一致！请检查解析齿形格式");
                    return;
                }
                // For example, with Spreadcount0 = 3 and spreadList {10.5, 11, 12}, P0 gets keys 0
                // to 2 with those Z values, and any "1#Z0[mm]" to "1#Z2[mm]" text in jsonStr
                // becomes "10.5", "11" and "12".
                for (int i = 0; i < Spreadcount0; i++)
                {
                    P0[i] = new Point3D() { X = xPos, Y = yPos, Z = spreadList[i] };
                    // string.Replace changes only placeholder text that is actually present, and
                    // ToString follows the current culture's number format.
                    jsonStr = jsonStr.Replace($"1#Z{i}[mm]", spreadList[i].ToString());
                }
                // This runs before the safe-range block, so once PosEnable has replaced "1#X[mm]"
                // that later block finds nothing to replace for it.
                jsonStr = jsonStr.Replace("1#X[mm]", xPos.ToString());
                jsonStr = jsonStr.Replace("1#Y[mm]", yPos.ToString());
                jsonStr = jsonStr.Replace("1#ZBase[mm]", zBasePos.ToString());
            }

            // Arm 1 follows the same steps as arm 0 but fills P1 and the "2#" placeholders.
            if (idAxis.GetAxisSet(1).PosEnable)
            {
                float xPos = idAxis.GetAxisSet(1).XaxisUp.CurPos;
                float yPos = idAxis.GetAxisSet(1).YaxisUp.CurPos;
                float zBasePos = idAxis.GetAxisSet(1).CurZBasePos;
                float[] spreadList = idAxis.GetAxisSet(1).CurSpreadList;
                if (spreadList.Length != Spreadcount1)
                {
                    MessageBox.Show("2#的针距解析长度与采集点标记不一致！请检查解析齿形格式");
                    return;
                }
                for (int i = 0; i < Spreadcount1; i++)
                {
                    P1[i] = new Point3D() { X = xPos, Y = yPos, Z = spreadList[i] };
                    jsonStr = jsonStr.Replace($"2#Z{i}[mm]", spreadList[i].ToString());
                }
                jsonStr = jsonStr.Replace("2#X[mm]", xPos.ToString());
                jsonStr = jsonStr.Replace("2#Y[mm]", yPos.ToString());
                jsonStr = jsonStr.Replace("2#ZBase[mm]", zBasePos.ToString());
            }
            // Runs only when both arms have SafeEnable. X uses arm 0's two X safe positions: with
            // SafePos 120 and SafePos2 80 the span is 40, "1#X[mm]" gets 80 (the smaller) and
            // "2#X[mm]" gets 120 (the larger).
            if (idAxis.GetAxisSet(0).SafeEnable && idAxis.GetAxisSet(1).SafeEnable)
            {
                float sPos = idAxis.GetAxisSet(0).XaxisUp.SafePos;
                float sPos2 = idAxis.GetAxisSet(0).XaxisUp.SafePos2;
                float abs = Math.Abs(sPos - sPos2);
                jsonStr = jsonStr.Replace("安全减速区间", "安全减速区间 " + abs.ToString());
                jsonStr = jsonStr.Replace("1#X[mm]", Math.Min(sPos, sPos2).ToString());
                jsonStr = jsonStr.Replace("2#X[mm]", Math.Max(sPos, sPos2).ToString());

                // The Y span compares arm 0's Y safe position with arm 1's, whereas the X span
                // above used two values from arm 0 alone.
                sPos = idAxis.GetAxisSet(0).YaxisUp.SafePos;
                sPos2 = idAxis.GetAxisSet(1).YaxisUp.SafePos;
                abs = Math.Abs(sPos - sPos2);
                jsonStr = jsonStr.Replace("侧安全减速区间", "侧安全减速区间 " + abs.ToString());
            }

            // JObject.Parse throws on text that is not valid JSON, and here that stops the handler
            // before anything is written to the device.
            ReqTask rq = new ReqTask() { MOperation = "UpdateTask", Data = JObject.Parse(jsonStr) };
            Logger.Default.Debug("DeviceCalibrationV2_10_Click", jsonStr);
            // DT_data holds the final JSON text as it is about to be sent.
            idAxis.DT_data = jsonStr;
            // A failed SetDO only shows a message; the task is still sent.
            if (!idAxis.SetDO("ProcFaultFeedback", true))
            {
                //应答异常需处理
                MessageBox.Show("置位ProcFaultFeedback，失败");
            }
            // Task_return is cleared before the command word is reset to 0, and again before
            // command 19 below.
            idAxis.Task_return = false;
            idAxis.SetOne($"task.cmd=0");
            // Each key is the driver IP, an underscore, the port, the integer value of the data
            // type and the variable name, followed by "=" and the value.
            idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.String}task.reqTask={ rq.GetStr()}");

            // Newtonsoft writes the int-keyed dictionary as a JSON object whose keys are the
            // channel indexes as strings, for example {"0":{...},"1":{...}}.
            idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.Point3D}task.PosS1={JsonConvert.SerializeObject(P0)}");
            idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.Point3D}task.PosS2={JsonConvert.SerializeObject(P1)}");
            idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.String}task.jsonStr={ jsonStr}");

            // Command 19 is written only after the request, the point sets and the JSON text.
            idAxis.Task_return = false;
            idAxis.SetOne($"task.cmd=19");

            //发送6Lua代码结束


            //单针空吸-------------------------------


            int armId = TcpSetting.GetSetting().ArmIdList[loadModel];


            // The tip-load parameters always come from arm 0's axis set, whatever arm loadModel
            // selects; only armId follows the selection.
            LoadTipsMParamWH load = new LoadTipsMParamWH();
            load.armId = armId;
            // The channel count follows arm 0's marked spread count, not the length of the spread
            // list; the check at the start makes sure the list holds that many entries.
            load.channelCount = Spreadcount0;

            int count = load.channelCount;
            load.xAxisVal = idAxis.GetAxisSet(0).XaxisUp.CurPos;
            load.yAxisVal = idAxis.GetAxisSet(0).YaxisUp.CurPos;
            load.zAxisVal = new float[count];
            load.channelId = new int[count];
            float basezAxisVal = idAxis.GetAxisSet(0).CurZBasePos;
            float[] pAxisVal = idAxis.GetAxisSet(0).CurSpreadList;
            load.basezAxisVal = basezAxisVal;

            // Each channel id equals its index, and its Z is the matching spread value.
            for (int i = 0; i < load.channelCount; i++)
            {
                load.zAxisVal[i] = pAxisVal[i];
                load.channelId[i] = i;
            }

            // With a channel count of zero the arrays are empty and reading zAxisVal[0] throws. A
            // NaN position skips the tip load, but the grip parameters below are still filled.
            if (!double.IsNaN(load.xAxisVal) && !double.IsNaN(load.yAxisVal) && !double.IsNaN(load.zAxisVal[0]))
            {
                // loadTips runs on a thread-pool task; the await returns to the UI thread once it
                // finishes.
                await Task.Factory.StartNew(() =>
                {
                    // The task name evaluates to "sponlooptest_100round".
                    idAxis.PipettorRobot1.loadTips(string.Format("sponlooptest_{0}round", 100), 0, load, true);
                });
            }

            //基板接触-------------------------------

            GripTransportMParam mPara = new GripTransportMParam();
            // Grip parameters take X and Y from arm 0 and every other value from axis set 2's
            // left-side axes; Z and base Z are both that set's current Z.
            mPara.gripState = 1; //0:闭合，1:打开

            mPara.xAxisVal = idAxis.GetAxisSet(0).XaxisUp.CurPos;
            mPara.yAxisVal = idAxis.GetAxisSet(0).YaxisUp.CurPos;
            mPara.zAxisVal = idAxis.GetAxisSet(2).ZaxisLeft.CurPos;
            mPara.basezAxisVal = idAxis.GetAxisSet(2).ZaxisLeft.CurPos;

            mPara.angleVal = idAxis.GetAxisSet(2).RotaryAxisLeft.CurAngle;
            mPara.squeezeVal = idAxis.GetAxisSet(2).SqueezeaxisLeft.CurPos;
            mPara.spreadVal = idAxis.GetAxisSet(2).SpreadaxisLeft.CurPos;
            mPara.gripSpeed = 20f;
        }

        /// <summary>
        /// Builds aspiration parameters from the text boxes and arm 0's positions and runs them
        /// through loadTips on a background task. Only a FormatException from a text conversion is
        /// caught and shown.
        /// </summary>
        private async void test_19_Click(object sender, RoutedEventArgs e)
        {
            try
            {
            // The arm id comes from ArmIdList at the selected index.
            int loadModel = loadModelcomboBox.SelectedIndex;
            int armId = TcpSetting.GetSetting().ArmIdList[loadModel];

            //移液防拉尖
            //吸液防拉尖
            AspirateMParamWH aspm = new AspirateMParamWH();

            aspm.armId = armId;
            // Pre-aspiration lift is enabled when its check box is explicitly unchecked (a null
            // IsChecked does not count) and the text is not exactly "0". For example, "-2.5" gives
            // 2.5 here and -2.5 for the after value below, while "0.0" still enables both with a
            // value of 0.
            if (ckoffadvirecb2.IsChecked == false && updateaspimmcb.Text != "0")
            {
                aspm.isIncLiquidBefore = true;
                aspm.IncLiquidBeforepAxisVal = Math.Abs(Convert.ToSingle(updateaspimmcb.Text));
            }
            // The after value shares the same text box as the before value but is forced negative.
            if (ckoffadvirecb3.IsChecked == false && updateaspimmcb.Text != "0")
            {
                aspm.isIncLiquidAfter = true;
                aspm.IncLiquidAfterpAxisVal = -Math.Abs(Convert.ToSingle(updateaspimmcb.Text));//目前设备拉尖dz为负数
            }
            // The four air-gap values are read only when this check box is unchecked; otherwise
            // they keep the defaults of a new AspirateMParamWH.
            if (ckoffadvirecb1.IsChecked == false)
            {
                aspm.beforeAirDelay = Convert.ToInt32(updateaspisldela.Text);
                aspm.afterAirDelay = Convert.ToInt32(updateaspiafdela.Text);
                aspm.beforeAirpAxisVal = Convert.ToSingle(updateaspipre.Text);
                aspm.afterAirpAxisVal = Convert.ToSingle(updateaspiafpre.Text);
            }
            // Mixing is enabled for a mix volume of 0 too, because the test is >= 0; a negative
            // volume leaves it off.
            if (Convert.ToSingle(updateaspimixvolume.Text) >= 0)
            {
                aspm.isMix = true;
                aspm.mixCount = Convert.ToInt32(updateaspimixcount.Text);
                aspm.mixvolume = Convert.ToSingle(updateaspimixvolume.Text);
                aspm.mixzAxisVal = Convert.ToSingle(updateaspimixz.Text);
            }
            aspm.aspirateEnterSpeed = Convert.ToSingle(updatezenterspe.Text);
            aspm.aspirateOutSpeed = Convert.ToSingle(updatezoutspe.Text);
            aspm.aspirateSpeed = Convert.ToSingle(updateaspirate.Text);
            aspm.xAxisVal = idAxis.GetAxisSet(0).XaxisUp.CurPos;
            aspm.yAxisVal = idAxis.GetAxisSet(0).YaxisUp.CurPos;
            float[] pAxisVal = idAxis.GetAxisSet(0).CurSpreadList;
            float basezAxisVal = idAxis.GetAxisSet(0).CurZBasePos;
            // Here the channel count is the spread list's length itself, not the marked
            // Spreadcount that test_18 uses.
            aspm.channelCount = pAxisVal.Length;
            aspm.zAxisVal = new float[aspm.channelCount];
            aspm.pAxisVal = new float[aspm.channelCount];
            aspm.channelId = new int[aspm.channelCount];
            aspm.basezAxisVal = basezAxisVal;
            // Every channel gets the same aspiration volume, parsed again from updateaspivol on
            // each pass.
            for (int i = 0; i < pAxisVal.Length; i++)
            {
                aspm.zAxisVal[i] = pAxisVal[i];
                aspm.channelId[i] = i;
                aspm.pAxisVal[i] = Convert.ToSingle(updateaspivol.Text);
            }

            // Any non-zero UpSurvey value turns on the survey settings below.
            if (Convert.ToInt32(UpSurvey.Text) == 0)
            {
                aspm.isSurvey = false;
            }
            else
            {
                aspm.isSurvey = true;
                aspm.knockDirection = Convert.ToInt32(UpDirection.Text);
                aspm.knockSpeed = Convert.ToSingle(UpDetectionspeed.Text);
                aspm.knockWallDelay = Convert.ToInt32(UpDetectiondwelltime.Text);
                //探液得到的最高点*探测分量+吸液点= zAxisVal                  
                aspm.knockWellxOryAxisVal = Convert.ToSingle(UpDivision.Text);
                if (ztardlistBox != null)
                {
                    // Convert.ToSingle of a null SelectedValue returns 0, so an empty selection
                    // sends Z = 0 rather than reaching the message branch.
                    aspm.knockWellzAxisVal = Convert.ToSingle(ztardlistBox.SelectedValue);
                }
                else
                {
                    MessageBox.Show("没有预设值Z！");
                    return;
                }
            }
            // Same gate as in test_18: an empty spread list throws at zAxisVal[0], and NaN in X, Y
            // or the first Z skips the call.
            if (!double.IsNaN(aspm.xAxisVal) && !double.IsNaN(aspm.yAxisVal) && !double.IsNaN(aspm.zAxisVal[0]))
            {
                //失败可能原因quitSurvey任务跑时
                await Task.Factory.StartNew(() =>
                {
                    // The aspiration parameters go through the same loadTips call and task name as
                    // the single-needle load.
                    idAxis.PipettorRobot1.loadTips(string.Format("sponlooptest_{0}round", 100), 0, aspm, true);
                });
            }
            }
            catch (FormatException ex)
            {
                // Other exception types are not caught here and leave the async void handler.
                MessageBox.Show(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Sends command 35, then a tip-change task for the current loop count, then unloads tips
        /// and waits for Task_return before starting the liquid-level check. A failure while
        /// building or sending the task stops everything after it, but the unload and the check
        /// themselves run outside the try.
        /// </summary>
        private async void test_20_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                //排废+移液 切换液面
                idAxis.Task_return = false;
                // Command 35 is written before the task JSON is built, so it has already been sent
                // even if building fails later.
                idAxis.SetOne($"task.cmd=35");

                //发送6Lua代码生成任务文件
                string jsonStr = @"{""taskName"": ""DT_0_0_SponLoopTest_"+ sponlooptest_times.GetRealValue() + @"_ChangeTip_if"",
                        ""hardVersion"": ""Husky2s"",
                        ""description"": ""针排废；校准面(第"+ sponlooptest_times.GetRealValue() + @"次循环)"",
                        ""taskType"": ""CreateTask"",
                        ""trayType"": 1
                    }";
                // The task is built the same way as in test_18, except that there is no check on
                // arm 0's list length before the PosEnable blocks, and the name and description
                // carry sponlooptest_times.
                IPMap head_P = TcpSetting.GetSetting().GetArmMapData();

                Dictionary<int, Point3D> P0 = new Dictionary<int, Point3D>();
                Dictionary<int, Point3D> P1 = new Dictionary<int, Point3D>();
                int Spreadcount0 = idAxis.GetAxisSet(0).Spreadcount;
                int Spreadcount1 = idAxis.GetAxisSet(1).Spreadcount;
                if (idAxis.GetAxisSet(0).PosEnable)
                {
                    float xPos = idAxis.GetAxisSet(0).XaxisUp.CurPos;
                    float yPos = idAxis.GetAxisSet(0).YaxisUp.CurPos;
                    float zBasePos = idAxis.GetAxisSet(0).CurZBasePos;
                    float[] spreadList = idAxis.GetAxisSet(0).CurSpreadList;
                    // A mismatch returns from inside the try, so the unload and level check below
                    // do not run either.
                    if (spreadList.Length != Spreadcount0)
                    {
                        MessageBox.Show("1#的针距解析长度与采集点标记不一致！请检查解析齿形格式");
                        return;
                    }
                    for (int i = 0; i < Spreadcount0; i++)
                    {
                        P0[i] = new Point3D() { X = xPos, Y = yPos, Z = spreadList[i] };
                        jsonStr = jsonStr.Replace($"1#Z{i}[mm]", spreadList[i].ToString());
                    }
                    jsonStr = jsonStr.Replace("1#X[mm]", xPos.ToString());
                    jsonStr = jsonStr.Replace("1#Y[mm]", yPos.ToString());
                    jsonStr = jsonStr.Replace("1#ZBase[mm]", zBasePos.ToString());
                }

                if (idAxis.GetAxisSet(1).PosEnable)
                {
                    float xPos = idAxis.GetAxisSet(1).XaxisUp.CurPos;
                    float yPos = idAxis.GetAxisSet(1).YaxisUp.CurPos;
                    float zBasePos = idAxis.GetAxisSet(1).CurZBasePos;
                    float[] spreadList = idAxis.GetAxisSet(1).CurSpreadList;
                    if (spreadList.Length != Spreadcount1)
                    {
                        MessageBox.Show("2#的针距解析长度与采集点标记不一致！请检查解析齿形格式");
                        return;
                    }
                    for (int i = 0; i < Spreadcount1; i++)
                    {
                        P1[i] = new Point3D() { X = xPos, Y = yPos, Z = spreadList[i] };
                        jsonStr = jsonStr.Replace($"2#Z{i}[mm]", spreadList[i].ToString());
                    }
                    jsonStr = jsonStr.Replace("2#X[mm]", xPos.ToString());
                    jsonStr = jsonStr.Replace("2#Y[mm]", yPos.ToString());
                    jsonStr = jsonStr.Replace("2#ZBase[mm]", zBasePos.ToString());
                }
                // The same safe-range rules as in test_18 apply: X from arm 0's two safe
                // positions, and Y from arm 0 against arm 1.
                if (idAxis.GetAxisSet(0).SafeEnable && idAxis.GetAxisSet(1).SafeEnable)
                {
                    float sPos = idAxis.GetAxisSet(0).XaxisUp.SafePos;
                    float sPos2 = idAxis.GetAxisSet(0).XaxisUp.SafePos2;
                    float abs = Math.Abs(sPos - sPos2);
                    jsonStr = jsonStr.Replace("安全减速区间", "安全减速区间 " + abs.ToString());
                    jsonStr = jsonStr.Replace("1#X[mm]", Math.Min(sPos, sPos2).ToString());
                    jsonStr = jsonStr.Replace("2#X[mm]", Math.Max(sPos, sPos2).ToString());

                    sPos = idAxis.GetAxisSet(0).YaxisUp.SafePos;
                    sPos2 = idAxis.GetAxisSet(1).YaxisUp.SafePos;
                    abs = Math.Abs(sPos - sPos2);
                    jsonStr = jsonStr.Replace("侧安全减速区间", "侧安全减速区间 " + abs.ToString());
                }
                // A parse error here is caught by the catch below.
                ReqTask rq = new ReqTask() { MOperation = "UpdateTask", Data = JObject.Parse(jsonStr) };
                Logger.Default.Debug("DeviceCalibrationV2_10_Click", jsonStr);
                idAxis.DT_data = jsonStr;
                if (!idAxis.SetDO("ProcFaultFeedback", true))
                {
                    //应答异常需处理
                    MessageBox.Show("置位ProcFaultFeedback，失败");
                }
                idAxis.Task_return = false;
                idAxis.SetOne($"task.cmd=0");
                idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.String}task.reqTask={ rq.GetStr()}");

                idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.Point3D}task.PosS1={JsonConvert.SerializeObject(P0)}");
                idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.Point3D}task.PosS2={JsonConvert.SerializeObject(P1)}");
                idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.String}task.jsonStr={ jsonStr}");

                idAxis.Task_return = false;
                // Task_return was cleared just before this write; the wait loop below depends on
                // that.
                idAxis.SetOne($"task.cmd=19");
                //发送6Lua代码结束
            }
            catch (Exception ex)
            {
                // Any failure while building or sending the task ends up here and stops the unload
                // and level check.
                MessageBox.Show("in test_20_Click");
                // Returning here skips UnLoadTipsSync and CheckLLDInit.
                return;
            }

            // The unload value is parsed outside the try, so bad text in textBox14 throws from the
            // handler itself.
            idAxis.TransITask.UnLoadTipsSync(0, Convert.ToSingle(textBox14.Text));
            // Polls every 10 ms on a background thread and ends only once Task_return reads true;
            // until then the handler never reaches the level check.
            await Task.Factory.StartNew(() =>
            {
                while (!idAxis.Task_return)
                {
                    Thread.Sleep(10);
                }
            });


            //两次的目标高度=升降模块高度-液面高度，0.1是离开液面的距离

            //切换液面    
            int armId = TcpSetting.GetSetting().ArmIdList[loadModelcomboBox.SelectedIndex];
            // The final argument is the current Z of the axis set chosen by armId plus 0.1, so a Z
            // of 35.2 passes 35.3. The axis set is looked up by the arm id value, not by the combo
            // box index.
            idAxis.PipettorRobot1.CheckLLDInit(Convert.ToSingle(textBox16.Text), Convert.ToSingle(textBox18.Text), this, armId, (float)(idAxis.GetAxisSet(armId).ZaxisLeft.CurPos + 0.1)); ;

        }

        /// <summary>
        /// Sends command 36, then a task for the current loop count built as in test_20, then runs
        /// the same aspiration as test_19. Only the aspiration part sits inside a try that catches
        /// FormatException.
        /// </summary>
        private async void test_21_Click(object sender, RoutedEventArgs e)
        {
            idAxis.Task_return = false;
            // Command 36 is sent before the task JSON is built, and nothing here waits on
            // Task_return after it.
            idAxis.SetOne($"task.cmd=36");
   
            
            //发送6Lua代码生成任务文件
            string jsonStr = @"{""taskName"": ""DT_0_0_SponLoopTest_"+ sponlooptest_times.GetRealValue() + @"_LogTwiceLLD"",
                        ""hardVersion"": ""Husky2s"",
                        ""description"": ""放弃液面探测；移液取废液(第"+ sponlooptest_times.GetRealValue() + @"次循环)"",
                        ""taskType"": ""CreateTask"",
                        ""trayType"": 1
                    }";
            // The task-building code is outside any try, so a JSON parse error or a failed lookup
            // leaves the async void handler.
            IPMap head_P = TcpSetting.GetSetting().GetArmMapData();

            Dictionary<int, Point3D> P0 = new Dictionary<int, Point3D>();
            Dictionary<int, Point3D> P1 = new Dictionary<int, Point3D>();
            int Spreadcount0 = idAxis.GetAxisSet(0).Spreadcount;
            int Spreadcount1 = idAxis.GetAxisSet(1).Spreadcount;
            if (idAxis.GetAxisSet(0).PosEnable)
            {
                float xPos = idAxis.GetAxisSet(0).XaxisUp.CurPos;
                float yPos = idAxis.GetAxisSet(0).YaxisUp.CurPos;
                float zBasePos = idAxis.GetAxisSet(0).CurZBasePos;
                float[] spreadList = idAxis.GetAxisSet(0).CurSpreadList;
                // With a mismatched spread list this returns before the task is sent and before
                // the aspiration.
                if (spreadList.Length != Spreadcount0)
                {
                    MessageBox.Show("1#的针距解析长度与采集点标记不一致！请检查解析齿形格式");
                    return;
                }
                for (int i = 0; i < Spreadcount0; i++)
                {
                    P0[i] = new Point3D() { X = xPos, Y = yPos, Z = spreadList[i] };
                    jsonStr = jsonStr.Replace($"1#Z{i}[mm]", spreadList[i].ToString());
                }
                jsonStr = jsonStr.Replace("1#X[mm]", xPos.ToString());
                jsonStr = jsonStr.Replace("1#Y[mm]", yPos.ToString());
                jsonStr = jsonStr.Replace("1#ZBase[mm]", zBasePos.ToString());
            }

            if (idAxis.GetAxisSet(1).PosEnable)
            {
                float xPos = idAxis.GetAxisSet(1).XaxisUp.CurPos;
                float yPos = idAxis.GetAxisSet(1).YaxisUp.CurPos;
                float zBasePos = idAxis.GetAxisSet(1).CurZBasePos;
                float[] spreadList = idAxis.GetAxisSet(1).CurSpreadList;
                if (spreadList.Length != Spreadcount1)
                {
                    MessageBox.Show("2#的针距解析长度与采集点标记不一致！请检查解析齿形格式");
                    return;
                }
                for (int i = 0; i < Spreadcount1; i++)
                {
                    P1[i] = new Point3D() { X = xPos, Y = yPos, Z = spreadList[i] };
                    jsonStr = jsonStr.Replace($"2#Z{i}[mm]", spreadList[i].ToString());
                }
                jsonStr = jsonStr.Replace("2#X[mm]", xPos.ToString());
                jsonStr = jsonStr.Replace("2#Y[mm]", yPos.ToString());
                jsonStr = jsonStr.Replace("2#ZBase[mm]", zBasePos.ToString());
            }
            if (idAxis.GetAxisSet(0).SafeEnable && idAxis.GetAxisSet(1).SafeEnable)
            {
                float sPos = idAxis.GetAxisSet(0).XaxisUp.SafePos;
                float sPos2 = idAxis.GetAxisSet(0).XaxisUp.SafePos2;
                float abs = Math.Abs(sPos - sPos2);
                jsonStr = jsonStr.Replace("安全减速区间", "安全减速区间 " + abs.ToString());
                jsonStr = jsonStr.Replace("1#X[mm]", Math.Min(sPos, sPos2).ToString());
                jsonStr = jsonStr.Replace("2#X[mm]", Math.Max(sPos, sPos2).ToString());

                sPos = idAxis.GetAxisSet(0).YaxisUp.SafePos;
                sPos2 = idAxis.GetAxisSet(1).YaxisUp.SafePos;
                abs = Math.Abs(sPos - sPos2);
                jsonStr = jsonStr.Replace("侧安全减速区间", "侧安全减速区间 " + abs.ToString());
            }
            // JObject.Parse throws here on invalid JSON, with no catch around it.
            ReqTask rq = new ReqTask() { MOperation = "UpdateTask", Data = JObject.Parse(jsonStr) };
            Logger.Default.Debug("DeviceCalibrationV2_10_Click", jsonStr);
            idAxis.DT_data = jsonStr;
            if (!idAxis.SetDO("ProcFaultFeedback", true))
            {
                //应答异常需处理
                MessageBox.Show("置位ProcFaultFeedback，失败");
            }
            idAxis.Task_return = false;
            idAxis.SetOne($"task.cmd=0");
            idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.String}task.reqTask={ rq.GetStr()}");

            idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.Point3D}task.PosS1={JsonConvert.SerializeObject(P0)}");
            idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.Point3D}task.PosS2={JsonConvert.SerializeObject(P1)}");
            idAxis.SetOne($"{head_P.DriverIP}_{head_P.DriverPort}{(int)OpcuaServerDataTyep.String}task.jsonStr={ jsonStr}");

            idAxis.Task_return = false;
            // The aspiration below starts right after command 19 is written; it does not wait for
            // Task_return.
            idAxis.SetOne($"task.cmd=19");

            //发送6Lua代码结束


            try
            {
            // The arm id index uses the combo box's current selection.
            int armId = TcpSetting.GetSetting().ArmIdList[loadModelcomboBox.SelectedIndex];
            //移液防拉尖
            //吸液防拉尖
            AspirateMParamWH aspm = new AspirateMParamWH();

            aspm.armId = armId;
            // Same enabling rule as in test_19: the box must be explicitly unchecked and the text
            // other than exactly "0".
            if (ckoffadvirecb2.IsChecked == false && updateaspimmcb.Text != "0")
            {
                aspm.isIncLiquidBefore = true;
                aspm.IncLiquidBeforepAxisVal = Math.Abs(Convert.ToSingle(updateaspimmcb.Text));
            }
            if (ckoffadvirecb3.IsChecked == false && updateaspimmcb.Text != "0")
            {
                aspm.isIncLiquidAfter = true;
                aspm.IncLiquidAfterpAxisVal = -Math.Abs(Convert.ToSingle(updateaspimmcb.Text));//目前设备拉尖dz为负数
            }
            if (ckoffadvirecb1.IsChecked == false)
            {
                aspm.beforeAirDelay = Convert.ToInt32(updateaspisldela.Text);
                aspm.afterAirDelay = Convert.ToInt32(updateaspiafdela.Text);
                aspm.beforeAirpAxisVal = Convert.ToSingle(updateaspipre.Text);
                aspm.afterAirpAxisVal = Convert.ToSingle(updateaspiafpre.Text);
            }
            // A mix volume of 0 still turns mixing on.
            if (Convert.ToSingle(updateaspimixvolume.Text) >= 0)
            {
                aspm.isMix = true;
                aspm.mixCount = Convert.ToInt32(updateaspimixcount.Text);
                aspm.mixvolume = Convert.ToSingle(updateaspimixvolume.Text);
                aspm.mixzAxisVal = Convert.ToSingle(updateaspimixz.Text);
            }
            aspm.aspirateEnterSpeed = Convert.ToSingle(updatezenterspe.Text);
            aspm.aspirateOutSpeed = Convert.ToSingle(updatezoutspe.Text);
            aspm.aspirateSpeed = Convert.ToSingle(updateaspirate.Text);
            aspm.xAxisVal = idAxis.GetAxisSet(0).XaxisUp.CurPos;
            aspm.yAxisVal = idAxis.GetAxisSet(0).YaxisUp.CurPos;
            float[] pAxisVal = idAxis.GetAxisSet(0).CurSpreadList;
            float basezAxisVal = idAxis.GetAxisSet(0).CurZBasePos;
            // Channel count follows the spread list's length; all channels share the one volume
            // from updateaspivol.
            aspm.channelCount = pAxisVal.Length;
            aspm.zAxisVal = new float[aspm.channelCount];
            aspm.pAxisVal = new float[aspm.channelCount];
            aspm.channelId = new int[aspm.channelCount];
            aspm.basezAxisVal = basezAxisVal;
            for (int i = 0; i < pAxisVal.Length; i++)
            {
                aspm.zAxisVal[i] = pAxisVal[i];
                aspm.channelId[i] = i;
                aspm.pAxisVal[i] = Convert.ToSingle(updateaspivol.Text);
            }

            if (Convert.ToInt32(UpSurvey.Text) == 0)
            {
                aspm.isSurvey = false;
            }
            else
            {
                aspm.isSurvey = true;
                aspm.knockDirection = Convert.ToInt32(UpDirection.Text);
                aspm.knockSpeed = Convert.ToSingle(UpDetectionspeed.Text);
                aspm.knockWallDelay = Convert.ToInt32(UpDetectiondwelltime.Text);
                //探液得到的最高点*探测分量+吸液点= zAxisVal                  
                aspm.knockWellxOryAxisVal = Convert.ToSingle(UpDivision.Text);
                // A null SelectedValue converts to 0 rather than reaching this branch.
                if (ztardlistBox != null)
                {
                    aspm.knockWellzAxisVal = Convert.ToSingle(ztardlistBox.SelectedValue);
                }
                else
                {
                    MessageBox.Show("没有预设值Z！");
                    return;
                }
            }
            // An empty spread list throws IndexOutOfRangeException here, which this try's
            // FormatException catch does not handle.
            if (!double.IsNaN(aspm.xAxisVal) && !double.IsNaN(aspm.yAxisVal) && !double.IsNaN(aspm.zAxisVal[0]))
            {
                //失败可能原因quitSurvey任务跑时
                await Task.Factory.StartNew(() =>
                {
                    idAxis.PipettorRobot1.loadTips(string.Format("sponlooptest_{0}round", 100), 0, aspm, true);
                });
            }
            }
            catch (FormatException ex)
            {
                // Only conversion errors are shown here; other exceptions propagate.
                MessageBox.Show(ex.Message);
                return;
            }

           
            

        }

        /// <summary>
        /// Runs only the aspiration from test_19, with no task sent first. Its catch takes every
        /// exception type, not only FormatException.
        /// </summary>
        private async void test_22_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                //移液防拉尖
                //吸液防拉尖
                AspirateMParamWH aspm = new AspirateMParamWH();
                // An out-of-range selection index throws here, and the catch below handles it with
                // the same generic message as a parse error.
                int armId = TcpSetting.GetSetting().ArmIdList[loadModelcomboBox.SelectedIndex];

                aspm.armId = armId;
                // Pre- and post-aspiration lifts use the same text box; the before value is made
                // positive and the after value negative.
                if (ckoffadvirecb2.IsChecked == false && updateaspimmcb.Text != "0")
                {
                    aspm.isIncLiquidBefore = true;
                    aspm.IncLiquidBeforepAxisVal = Math.Abs(Convert.ToSingle(updateaspimmcb.Text));
                }
                if (ckoffadvirecb3.IsChecked == false && updateaspimmcb.Text != "0")
                {
                    aspm.isIncLiquidAfter = true;
                    aspm.IncLiquidAfterpAxisVal = -Math.Abs(Convert.ToSingle(updateaspimmcb.Text));//目前设备拉尖dz为负数
                }
                if (ckoffadvirecb1.IsChecked == false)
                {
                    aspm.beforeAirDelay = Convert.ToInt32(updateaspisldela.Text);
                    aspm.afterAirDelay = Convert.ToInt32(updateaspiafdela.Text);
                    aspm.beforeAirpAxisVal = Convert.ToSingle(updateaspipre.Text);
                    aspm.afterAirpAxisVal = Convert.ToSingle(updateaspiafpre.Text);
                }
                // Mixing is on for any non-negative mix volume.
                if (Convert.ToSingle(updateaspimixvolume.Text) >= 0)
                {
                    aspm.isMix = true;
                    aspm.mixCount = Convert.ToInt32(updateaspimixcount.Text);
                    aspm.mixvolume = Convert.ToSingle(updateaspimixvolume.Text);
                    aspm.mixzAxisVal = Convert.ToSingle(updateaspimixz.Text);
                }
                aspm.aspirateEnterSpeed = Convert.ToSingle(updatezenterspe.Text);
                aspm.aspirateOutSpeed = Convert.ToSingle(updatezoutspe.Text);
                aspm.aspirateSpeed = Convert.ToSingle(updateaspirate.Text);
                aspm.xAxisVal = idAxis.GetAxisSet(0).XaxisUp.CurPos;
                aspm.yAxisVal = idAxis.GetAxisSet(0).YaxisUp.CurPos;
                float[] pAxisVal = idAxis.GetAxisSet(0).CurSpreadList;
                float basezAxisVal = idAxis.GetAxisSet(0).CurZBasePos;
                // Each channel takes its Z from arm 0's spread list, and the channel count is that
                // list's length.
                aspm.channelCount = pAxisVal.Length;
                aspm.zAxisVal = new float[aspm.channelCount];
                aspm.pAxisVal = new float[aspm.channelCount];
                aspm.channelId = new int[aspm.channelCount];
                aspm.basezAxisVal = basezAxisVal;
                for (int i = 0; i < pAxisVal.Length; i++)
                {
                    aspm.zAxisVal[i] = pAxisVal[i];
                    aspm.channelId[i] = i;
                    aspm.pAxisVal[i] = Convert.ToSingle(updateaspivol.Text);
                }

                // A non-numeric UpSurvey throws a FormatException, which the catch below handles.
                if (Convert.ToInt32(UpSurvey.Text) == 0)
                {
                    aspm.isSurvey = false;
                }
                else
                {
                    aspm.isSurvey = true;
                    aspm.knockDirection = Convert.ToInt32(UpDirection.Text);
                    aspm.knockSpeed = Convert.ToSingle(UpDetectionspeed.Text);
                    aspm.knockWallDelay = Convert.ToInt32(UpDetectiondwelltime.Text);
                    //探液得到的最高点*探测分量+吸液点= zAxisVal                  
                    aspm.knockWellxOryAxisVal = Convert.ToSingle(UpDivision.Text);
                    if (ztardlistBox != null)
                    {
                        // An empty selection converts to 0.
                        aspm.knockWellzAxisVal = Convert.ToSingle(ztardlistBox.SelectedValue);
                    }
                    else
                    {
                        MessageBox.Show("没有预设值Z！");
                        return;
                    }
                }
                // An empty spread list throws here, and the general catch shows the message.
                if (!double.IsNaN(aspm.xAxisVal) && !double.IsNaN(aspm.yAxisVal) && !double.IsNaN(aspm.zAxisVal[0]))
                {
                    //失败可能原因LLDcommit任务跑时
                    await Task.Factory.StartNew(() =>
                    {
                        // The aspiration parameters go to the same loadTips call and task name as
                        // the other handlers.
                        idAxis.PipettorRobot1.loadTips(string.Format("sponlooptest_{0}round", 100), 0, aspm, true);
                    });
                }
            }
            catch (Exception ex)
            {
                // A parse error from any text box here shows it and stops.
                MessageBox.Show("in test_22_Click");
                // The message names the handler but not the exception, so the cause is not shown.
                return;
            }
        }
    }
}
