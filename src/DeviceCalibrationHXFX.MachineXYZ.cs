/*
 * Button handlers for teaching and using a head's XYZ origin. Each handler reads the selected head
 * number and, where needed, the position typed in tbGrabRDestPos. The loadTips and LoadTips
 * handlers turn that position into a tray and channel, ask NozzleTeachCoList for a coordinate,
 * reflect it about a stored channel origin, and write the result as DCmorignXyz into both the live
 * per-head entry and the saved config. The move, load, unload and coating handlers then read that
 * stored origin, so a teach handler is expected to have run first. Device calls run on a worker
 * task inside lock(DevHeads), so handlers that lock it never overlap.
 */
using DataRWDalDrive;
using DriverLib;
using HY.Pipelines.Logging;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json.Linq;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        //吸头移动标定
        private async void DeviceMachineXYZ_SetOrigin(object sender, RoutedEventArgs e)
        {
            // Machines of the IfDesDownThenSrc layout get only a message and no motion. The
            // message says the Z axis lowers before XY moves, so the move cannot succeed and the
            // configuration must be changed.
            if (DeviceTraymanager.CheckMachineType(TrayType.IfDesDownThenSrc))
            {
                MessageBox.Show($"该机台为高测机台Ⅰ布局,Z轴先下降到下方后,XY轴再平移,平移不成功,请修改配置文件参数!");
                return;
            }

            // An empty position box suppresses the move but not the log entry below. The box's
            // text is only tested for length here and is never parsed.
            bool IserrorTip = !(tbGrabRDestPos.Text.Length > 0);
            // The selected head must be an integer string, or this throws before any motion
            // starts. Head n maps to index n-1 in the per-head arrays.
            int headid = int.Parse(head.SelectedItem.ToString());
            await Task.Factory.StartNew(() =>
            {
                if (!IserrorTip)
                {
                    // The lock keeps this grip move from interleaving with other handlers that
                    // drive DevHeads on their own worker tasks.
                    lock (DevHeads)
                    {
                        GripTransportMParam TipParam = new GripTransportMParam();

                        // The target is the stored origin of the head. The base Z equals the
                        // target Z, and angle, squeeze, spread and speed are all zero, so only
                        // position and gripState change.
                        TipParam.gripState = 0.25f;
                        TipParam.xAxisVal = (float)DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.X;
                        TipParam.yAxisVal = (float)DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.Y;
                        TipParam.zAxisVal = (float)DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.Z;
                        TipParam.basezAxisVal = (float)DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.Z;
                        TipParam.angleVal = 0;

                        TipParam.squeezeVal = 0;
                        TipParam.spreadVal = 0;
                        TipParam.gripSpeed = 0;

                        DevHeads.GripMove(headid, TipParam);
                    }
                }
            });

            // The log entry runs after the worker task completes. It is written even when the
            // empty-box check skipped the move.
            new LogInfo() { Module = ModuleDefine.UI_Module, Level = LogLevel.Info, action = LogAction.Action, Keyword = "DeviceCalibrationHXFXView", Message = $"已使得机械手移动至机械手",LogFirst = true, LogSecond = false }.AddLog();
        }

        //吸头获取吸头信息
        private async void loadTips(object sender, RoutedEventArgs e)
        {
            // Teaches a head origin from a typed position in 96-channel trays. The result is
            // written to the live per-head origin and to the saved configuration.
            bool IserrorTip = !((tbGrabRDestPos.Text.Length > 0));
            int headid = int.Parse(head.SelectedItem.ToString());
            // tiptray is fixed at 3. It is used only to offset the index into the stored origin
            // list in the non-96 branch.
            int tiptray = 3;
            // Empty or non-numeric text leaves the handler without changes. A value of zero or
            // less selects channel 1 of tray 3.
            if (!int.TryParse(tbGrabRDestPos.Text, out int pos)) return;
            // s separates a positive position, which is decoded into tray and channel, from zero
            // or a negative, which falls back to tray 3, channel 1.
            bool s = pos > 0;
            ChannelInTrayDataModel ctr = new ChannelInTrayDataModel();

            if (s==false)
            {
                ctr.tipTrayId=3; ctr.ChannelId = 1;
            }
            else
            {
                // Splits the position into channel and tray with 96 channels per tray. A multiple
                // of 96 is the last channel of the previous tray. For example, 100 gives tray 1,
                // channel 4, and 192 gives tray 1, channel 96, not tray 2, channel 0.
                ctr.ChannelId = int.Parse(tbGrabRDestPos.Text) % 96;
                ctr.tipTrayId = int.Parse(tbGrabRDestPos.Text) / 96;
                if ((int.Parse(tbGrabRDestPos.Text) % 96) == 0)
                {
                    ctr.ChannelId = 96;
                    ctr.tipTrayId = int.Parse(tbGrabRDestPos.Text) / 96 - 1;
                }
            }
            // Tray 3, including every non-positive position and positions 288 to 384, uses the
            // machine XYZ offsets as its reference point. Any other tray gets a fixed reference
            // point and a one-row, 96-column grid with pitch 9.
            if (ctr.tipTrayId == 3)
            {
                ctr.refPoint = new Point3D(DriverManager.DataManager.IPCPrivateParam.DCMachineSingleMParam.Taylor_Machine_XOffset, DriverManager.DataManager.IPCPrivateParam.DCMachineSingleMParam.Taylor_Machine_YOffset, DriverManager.DataManager.IPCPrivateParam.DCMachineSingleMParam.Taylor_Machine_ZOffset);
            }
            else
            {
                ctr.refPoint = new Point3D(-36.5, 23, 0);
                ctr.sBaseParam = new StructBaseParam();
                ctr.sBaseParam.iBaseHeight = DriverManager.DataManager.IPCPrivateParam.DCMachineSingleMParam.Taylor_Machine_ZOffset;
                ctr.sBaseParam.iBaseColWidth = 9;
                ctr.sBaseParam.iBaseRowWidth = 9;
                ctr.sBaseParam.iColPitch = 9;
                ctr.sBaseParam.iRowPitch = 9;
                ctr.sBaseParam.iColNum = 96;
                ctr.sBaseParam.iRowNum = 1;

            }

            // nA holds the coordinate computed for the chosen channel with its reference point
            // still applied. It is copied into a separate array before ctr is changed below.
            NozzleTeachCoList cL = NozzleTeachCoList.getNozzleCo(ctr);
            double[] oA = new double[3] { 0, 0, 0 };
            double[] nA = new double[3] { 0, 0, 0 };
            nA[0] = cL.NewCo[0];
            nA[1] = cL.NewCo[1];
            nA[2] = cL.NewCo[2];
            // using0 chooses between the 96-capacity and other branches. When capacity is 96 and
            // this head has no stored channel origins, the list is taken from DevParamBase's
            // load-tip parameters so the index below has entries to read.
            bool using0 = DriverManager.DataManager.IPCMainPanelParam.nozleCapacity == 96;
            bool using1 = DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCChannelOrgPosList96.Count == 0;
            if (using0&&using1)
            {
                DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCChannelOrgPosList96=DriverManager.DataManager.DevParamBase.DCMachineSingleMParam.DCStationParam.
                    DCLoadTipMParam[headid - 1].DCStruLoadTips.DCChannelOrgPosList96;
            }
            if (using0)
            {
                // Index within one 96-channel tray: position 100 gives (100-1)%96 = 3, and a
                // non-positive position gives 0.
                int idx = s ? (pos - 1) % 96 : 0;
                // The reference point is cleared, and the coordinate is computed again relative to
                // the origin. The subtraction then takes its reference from the stored channel
                // origin list at idx.
                for (int i = 0; i < 3; i++) { ctr.refPoint.value[i] = 0; oA[i] = 0; }
                cL = DriverLib.NozzleTeachCoList.getNozzleCo(ctr);
                oA[0] = cL.NewCo[0];
                oA[1] = cL.NewCo[1];
                oA[2] = cL.NewCo[2];
                for (int i = 0; i < 3; i++) { 
                    oA[i] = DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCChannelOrgPosList96[idx].value[i]; }
                // Each axis becomes nA - (oA - nA) = 2*nA - oA, which reflects the stored origin
                // about the computed coordinate. For example, nA = 10 and oA = 12 gives 8. The
                // float result becomes the head's live origin.
                for (int i = 0; i < 3; i++) { nA[i] -= (oA[i] - nA[i]); 
                    DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.value[i] = (float)nA[i]; }
                // The same X, Y and Z are copied into the saved configuration for this head. The
                // save flag is set only after all three are written.
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[headid - 1].DCmorignXyz.value[0]= DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.X;
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[headid - 1].DCmorignXyz.value[1] = DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.Y;
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[headid - 1].DCmorignXyz.value[2] = DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.Z;
                DriverManager.DataManager.DCcCDataManager.DCbtracingDataSavePramFlag = true;

            }
            else
            {
                // Outside the 96 capacity, the index is (position-1)/24, so positions 1 to 24 give
                // 0 and 25 to 48 give 1. It is then shifted by 96*(tiptray-1) = 192 into the
                // stored origin list.
                int idx = (int.Parse(tbGrabRDestPos.Text) - 1);
                idx /= 24;
                for (int i = 0; i < 3; i++) { ctr.refPoint.value[i] = 0; oA[i] = 0; }
                cL = DriverLib.NozzleTeachCoList.getNozzleCo(ctr);
                oA[0] = cL.NewCo[0];
                oA[1] = cL.NewCo[1];
                oA[2] = cL.NewCo[2];
                for (int i = 0; i < 3; i++)
                {
                    oA[i] = DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCChannelOrgPosList96[idx+96*(tiptray-1)].value[i];
                }
                for (int i = 0; i < 3; i++)
                {
                    // Same reflection as the 96 branch. This branch also copies theta into the
                    // fourth saved value.
                    nA[i] -= (oA[i] - nA[i]);
                    DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.value[i] = (float)nA[i];
                }
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[headid - 1].DCmorignXyz.value[0]= DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.X;
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[headid - 1].DCmorignXyz.value[1] = DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.Y;
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[headid - 1].DCmorignXyz.value[2] = DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.Z;
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[headid - 1].DCmorignXyz.value[3] = DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.theta;
                DriverManager.DataManager.DCcCDataManager.DCbtracingDataSavePramFlag = true;
            }
        }

        //吸头移动至旧吸头标定完的原点位置
        private async void MachineXYZ_LoadNewTips(object sender, RoutedEventArgs e)
        {


            // As in the origin move, an empty position box skips the device calls entirely. The
            // text is not parsed.
            bool IserrorTip = !(tbGrabRDestPos.Text.Length > 0);
            int headid = int.Parse(head.SelectedItem.ToString());
            await Task.Factory.StartNew(() =>
            {
                if (!IserrorTip)
                {
                    lock (DevHeads)
                    {
                        // Loads a tip on channel 1 of arm 0 at the head's stored origin, with
                        // loadModel 1. The head then moves up by 105.1 in the same locked block,
                        // so no other locked handler can act between the two calls.
                        LoadTipsMParamWH TipParam = new LoadTipsMParamWH();
                        TipParam.armId = 0;
                        TipParam.channelCount = 1;
                        TipParam.xAxisVal = (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.X);
                        TipParam.yAxisVal = (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.Y);
                        TipParam.zAxisVal = new float[1] { (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.Z) };
                        TipParam.basezAxisVal = (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headid - 1].DCmorignXyz.Z);
                        TipParam.channelId = new int[1] { 1 };
                        TipParam.loadModel = 1;
                        DevHeads.LoadTips(headid, TipParam);
                        DevHeads.MoveUp(headid, 105.1f);
                    }
                }
            });

        }

        //吸头将移动至目标位置后的移动信息保存
        private async void LoadTips(object sender, RoutedEventArgs e)
        {
            // Same flow as loadTips, but it decodes the position with 24 channels per tray and
            // uses a 6-row by 16-column grid. It uses x for the selected head number.
            bool IserrorTip = !(tbGrabRDestPos.Text.Length > 0);
            int x = int.Parse(head.SelectedItem.ToString());
            int tiptray = 3;
            if (!int.TryParse(tbGrabRDestPos.Text, out int pos)) return;
            bool s = pos > 0;
            ChannelInTrayDataModel ctr = new ChannelInTrayDataModel();

            if (s == false)
            {
                ctr.tipTrayId = 3; ctr.ChannelId = 1;
            }
            else
            {
                // The channel is the whole position, not a remainder. The tray is position/24,
                // minus one on exact multiples of 24. For example, 48 gives tray 1, 50 gives tray
                // 2, and 72 to 95 give tray 2 or 3. Tray 3 selects the machine-offset reference
                // point below.
                ctr.ChannelId = int.Parse(tbGrabRDestPos.Text);
                ctr.tipTrayId = int.Parse(tbGrabRDestPos.Text) / 24;
                if ((int.Parse(tbGrabRDestPos.Text) % 24) == 0)
                {
                    ctr.tipTrayId = int.Parse(tbGrabRDestPos.Text) / 24 - 1;
                }
            }
            if (ctr.tipTrayId == 3)
            {

                ctr.refPoint = new Point3D(DriverManager.DataManager.IPCPrivateParam.DCMachineSingleMParam.Taylor_Machine_XOffset, DriverManager.DataManager.IPCPrivateParam.DCMachineSingleMParam.Taylor_Machine_YOffset, DriverManager.DataManager.IPCPrivateParam.DCMachineSingleMParam.Taylor_Machine_ZOffset);
            }
            else
            {
                ctr.refPoint = new Point3D(-36.5, 23, 0);
                ctr.sBaseParam = new StructBaseParam();
                ctr.sBaseParam.iBaseHeight = DriverManager.DataManager.IPCPrivateParam.DCMachineSingleMParam.Taylor_Machine_ZOffset;
                ctr.sBaseParam.iBaseColWidth = 9;
                ctr.sBaseParam.iBaseRowWidth = 9;
                ctr.sBaseParam.iColPitch = 9;
                ctr.sBaseParam.iRowPitch = 9;
                ctr.sBaseParam.iColNum = 16;
                ctr.sBaseParam.iRowNum = 6;
            }

            NozzleTeachCoList cL = NozzleTeachCoList.getNozzleCo(ctr);
            double[] oA = new double[3] { 0, 0, 0 };
            double[] nA = new double[3] { 0, 0, 0 };
            nA[0] = cL.NewCo[0];
            nA[1] = cL.NewCo[1];
            nA[2] = cL.NewCo[2];
            bool using0 = DriverManager.DataManager.IPCMainPanelParam.nozleCapacity == 96;
            bool using1 = DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCChannelOrgPosList96.Count == 0;
            if (using0 && using1)
            {
                DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCChannelOrgPosList96 = DriverManager.DataManager.DevParamBase.DCMachineSingleMParam.DCStationParam.
                    DCLoadTipMParam[x - 1].DCStruLoadTips.DCChannelOrgPosList96;
            }
            if (using0)
            {
                // The 96 branch still indexes by (position-1)%96, independent of the 24-per-tray
                // decoding above.
                int idx = s ? (pos - 1) % 96 : 0;

                for (int i = 0; i < 3; i++) { ctr.refPoint.value[i] = 0; oA[i] = 0; }
                cL = DriverLib.NozzleTeachCoList.getNozzleCo(ctr);
                oA[0] = cL.NewCo[0];
                oA[1] = cL.NewCo[1];
                oA[2] = cL.NewCo[2];
                for (int i = 0; i < 3; i++) { oA[i] = DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCChannelOrgPosList96[idx].value[i]; }
                for (int i = 0; i < 3; i++)
                {
                    nA[i] -= (oA[i] - nA[i]);
                    DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCmorignXyz.value[i] = (float)nA[i];
                }
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[x - 1].DCmorignXyz.value[0] = DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCmorignXyz.X;
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[x - 1].DCmorignXyz.value[1] = DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCmorignXyz.Y;
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[x - 1].DCmorignXyz.value[2] = DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCmorignXyz.Z;
                DriverManager.DataManager.DCcCDataManager.DCbtracingDataSavePramFlag = true;

            }
            else
            {
                // The non-96 branch uses the same (position-1)/24 + 192 index into the stored
                // origin list as loadTips.
                int idx = (int.Parse(tbGrabRDestPos.Text) - 1);
                idx /= 24;
                for (int i = 0; i < 3; i++) { ctr.refPoint.value[i] = 0; oA[i] = 0; }
                cL = DriverLib.NozzleTeachCoList.getNozzleCo(ctr);
                oA[0] = cL.NewCo[0];
                oA[1] = cL.NewCo[1];
                oA[2] = cL.NewCo[2];
                for (int i = 0; i < 3; i++)
                {
                    oA[i] = DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCChannelOrgPosList96[idx + 96 * (tiptray - 1)].value[i];
                }
                for (int i = 0; i < 3; i++)
                {
                    nA[i] -= (oA[i] - nA[i]);
                    DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCmorignXyz.value[i] = (float)nA[i];
                }
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[x - 1].DCmorignXyz.value[0] = DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCmorignXyz.X;
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[x - 1].DCmorignXyz.value[1] = DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCmorignXyz.Y;
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[x - 1].DCmorignXyz.value[2] = DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCmorignXyz.Z;
                DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                    DCStationParam.DCLoadTipMParam[x - 1].DCmorignXyz.value[3] = DriverManager.DataManager._DCMachineXYZLoadTips[x - 1].DCmorignXyz.theta;
                DriverManager.DataManager.DCcCDataManager.DCbtracingDataSavePramFlag = true;
            }
        }

        //得出左右边穿刺针的实际位置
        private async void get_L_R(object sender, RoutedEventArgs e)
        {
            int head;


            // The left or right radio button picks the head whose threshold state is toggled. The
            // branch depends on the engine instance's bIsThreshold, not on the panel value written
            // here.
            if (RBLHead.IsChecked == true)
            {
                await Task.Factory.StartNew(() =>
                {
                    // When threshold mode is on, the selected tip's threshold flags are cleared in
                    // all three parameter sets and its threshold is zeroed. GetSensor is then
                    // called without values, and the panel flag is turned off.
                    if (DriverManager.DataManager.DCEngines.devInstance.bIsThreshold)
                    {
                        head = (int)EnumVariableLoadTips.LeftTip;
                        DriverManager.DataManager.IPCMainPanelParam.IsThreshold[head - 1] = false;
                        DriverManager.DataManager.DCcSavePrivateConfigData.DCSWMJ[head - 1] = false;
                        DriverManager.DataManager.DCsIPCMainPanelParam.IsThreshold[head - 1] = false;
                        DriverManager.DataManager.IPCMainPanelParam.threshold[head - 1] = 0;
                        DriverManager.DataManager.DCcCDataManager.DCbtracingDataSavePramFlag = true;

                        DevHeads.GetSensor();
                        DriverManager.DataManager.IPCMainPanelParam.bIsThreshold = false;
                    }
                    else
                    {
                        // When threshold mode is off, it is turned on for the left tip. The three
                        // left-side SWMJ values are passed to GetSensor in the order JY, QY, XY.
                        head = (int)EnumVariableLoadTips.LeftTip;
                        DriverManager.DataManager.IPCMainPanelParam.IsThreshold[head - 1] = true;
                        ushort[] devHeadParam = new ushort[3];
                        devHeadParam[0] = DriverManager.DataManager.DevParamBase.SWMJ.cLeftJY;
                        devHeadParam[1] = DriverManager.DataManager.DevParamBase.SWMJ.cLeftQY;
                        devHeadParam[2] = DriverManager.DataManager.DevParamBase.SWMJ.cLeftXY;
                        DevHeads.GetSensor(0, 0, devHeadParam);

                        DriverManager.DataManager.IPCMainPanelParam.bIsThreshold = true;
                        DriverManager.DataManager.DCcCDataManager.DCbtracingDataSavePramFlag = true;
                    }
                });
            }
            else
            {
                await Task.Factory.StartNew(() =>
                {
                    if (DriverManager.DataManager.DCEngines.devInstance.bIsThreshold)
                    {

                        head = (int)EnumVariableLoadTips.RightTip;
                        DriverManager.DataManager.IPCMainPanelParam.IsThreshold[head - 1] = false;
                        DriverManager.DataManager.DCcSavePrivateConfigData.DCSWMJ[head - 1] = false;
                        DriverManager.DataManager.DCsIPCMainPanelParam.IsThreshold[head - 1] = false;
                        DriverManager.DataManager.IPCMainPanelParam.threshold[head - 1] = 0;
                        DriverManager.DataManager.DCcCDataManager.DCbtracingDataSavePramFlag = true;
                        DevHeads.GetSensor();
                        DriverManager.DataManager.IPCMainPanelParam.bIsThreshold = false;
                    }
                    else
                    {
                        // Same as the left branch, but with the right tip's index and the
                        // right-side SWMJ values.
                        head = (int)EnumVariableLoadTips.RightTip;

                        DriverManager.DataManager.IPCMainPanelParam.IsThreshold[head - 1] = true;
                        ushort[] devHeadParam = new ushort[3];
                        devHeadParam[0] = DriverManager.DataManager.DevParamBase.SWMJ.cRightJY;
                        devHeadParam[1] = DriverManager.DataManager.DevParamBase.SWMJ.cRightQY;
                        devHeadParam[2] = DriverManager.DataManager.DevParamBase.SWMJ.cRightXY;
                        DevHeads.GetSensor(0, 0, devHeadParam);

                        DriverManager.DataManager.IPCMainPanelParam.bIsThreshold = true;
                        DriverManager.DataManager.DCcCDataManager.DCbtracingDataSavePramFlag = true;
                    }
                });
            }
        }

        private async void DeviceMachineXYZ_ChannelCoating(object sender, RoutedEventArgs e)//涂覆
        {
            // Coating is blocked on the IfDesDownThenSrc layout with the same message as the
            // origin move.
            if (DeviceTraymanager.CheckMachineType(TrayType.IfDesDownThenSrc))
            {
                MessageBox.Show($"该机台为高测机台Ⅰ布局,Z轴先下降到下方后,XY轴再平移,平移不成功,请修改配置文件参数!");
                return;
            }

            int headId = int.Parse(head.SelectedItem.ToString());
            await Task.Factory.StartNew(() =>
            {
                // Coats at point3D taken as absolute coordinates, not offset by any stored origin.
                // Motors are enabled first, and the base Z is fixed at 100. It uses channel 1,
                // shape 0, speed 30 and the range in coatingVal.
                lock (DevHeads)
                {
                    DevHeads.MotorEnable(headId);
                    CoatingMParamWH CoatingParam = new CoatingMParamWH();

                    CoatingParam.armId = 0;
                    CoatingParam.channelCount = 1;
                    CoatingParam.xAxisVal =(float)point3D.X;
                    CoatingParam.yAxisVal = (float)point3D.Y;
                    CoatingParam.zAxisVal =new float[1]{(float) point3D.Z};
                    CoatingParam.zChAxisVal =new float[1]{(float) point3D.Z};
                    CoatingParam.basezAxisVal = 100;
                    CoatingParam.channelId = new int[1] {1};
                    CoatingParam.rangeVal = coatingVal;
                    CoatingParam.coatingShape = 0;
                    CoatingParam.coatingSpeed = 30.0f;

                    DevHeads.CoatingReagent(headId, CoatingParam);
                }
            });
            new LogInfo() { Module = ModuleDefine.UI_Module, Level = LogLevel.Info, action = LogAction.Action, Keyword = "DeviceCalibrationHXFXView", Message = $"已执行涂覆", LogFirst = true, LogSecond = false }.AddLog();
        }

        private async void MachineXYZ_ChannelCoating(object sender, RoutedEventArgs e)//涂覆
        {
            // Unlike the handler above, this one coats at the stored head origin plus point3D and
            // then records that position as the coating origin.
            if (DeviceTraymanager.CheckMachineType(TrayType.IfDesDownThenSrc))
            {
                MessageBox.Show($"该机台为高测机台Ⅰ布局,Z轴先下降到下方后,XY轴再平移,平移不成功,请修改配置文件参数!");
                return;
            }

            int headId = int.Parse(head.SelectedItem.ToString());
            await Task.Factory.StartNew(() =>
            {
                lock (DevHeads)
                {
                    // oA receives the head's stored origin after the coat, so the saved coating
                    // position is origin + point3D.
                    double[] oA = new double[3] { 0, 0, 0 };
                    DevHeads.MotorEnable(headId);
                    CoatingMParamWH CoatingParam = new CoatingMParamWH();

                    if (DriverManager.DataManager.IPCMainPanelParam.nozleCapacity == 96)
                    {
                        CoatingParam.armId = 0;
                        CoatingParam.channelCount = 1;
                        CoatingParam.xAxisVal = (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.X + point3D.X);
                        CoatingParam.yAxisVal = (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Y + point3D.Y);
                        CoatingParam.zAxisVal = new float[1] { (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Z + point3D.Z) };
                        CoatingParam.zChAxisVal = new float[1] { (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Z + point3D.Z) };
                        CoatingParam.basezAxisVal = 100;
                        CoatingParam.channelId = new int[1] { 1 };
                        CoatingParam.rangeVal = coatingVal;
                        CoatingParam.coatingShape = 0;
                        CoatingParam.coatingSpeed = 30.0f;
                        DevHeads.CoatingReagent(headId, CoatingParam);
                        // After coating, the head moves up 80 before the coating position is
                        // recorded and the motors are turned off.
                        DevHeads.MoveUp(headId, 80);

                        oA[0] = DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.X;
                        oA[1] = DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Y;
                        oA[2] = DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Z;
                        String strX = string.Format("{0:N3}", Math.Abs(oA[0] + point3D.X));
                        String strY = string.Format("{0:N3}", Math.Abs(oA[1] + point3D.Y));
                        String strZ = string.Format("{0:N3}", Math.Abs(oA[2] + point3D.Z));

                        // With capacity 96, the result goes to DCChannelOrgPosList of coating
                        // parameter k at entry l. The other branch writes DCChannelOrgPosList96 of
                        // coating parameter 0 instead.
                        DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                            DCStationParam.DCcCoatMotoPram[k].DCcStruCoatPosi.DCChannelOrgPosList[l].value[0] = Math.Abs(Convert.ToDouble(strX));
                        DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                            DCStationParam.DCcCoatMotoPram[k].DCcStruCoatPosi.DCChannelOrgPosList[l].value[1] = Math.Abs(Convert.ToDouble(strY));
                        DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                            DCStationParam.DCcCoatMotoPram[k].DCcStruCoatPosi.DCChannelOrgPosList[l].value[2] = Math.Abs(Convert.ToDouble(strZ));

                        // Motors are turned off inside the lock, so the next locked handler finds
                        // the head in this state.
                        DevHeads.MotorOff(headId, 1, 1, 1, 0);
                    }
                    else
                    {
                        CoatingParam.armId = 0;
                        CoatingParam.channelCount = 1;
                        CoatingParam.xAxisVal = (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.X + point3D.X);
                        CoatingParam.yAxisVal = (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Y + point3D.Y);
                        CoatingParam.zAxisVal = new float[1] { (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Z + point3D.Z) };
                        CoatingParam.zChAxisVal = new float[1] { (float)(DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Z + point3D.Z) };
                        CoatingParam.basezAxisVal = 100;
                        CoatingParam.channelId = new int[1] { 1 };
                        CoatingParam.rangeVal = coatingVal;
                        CoatingParam.coatingShape = 0;
                        CoatingParam.coatingSpeed = 30.0f;
                        DevHeads.CoatingReagent(headId, CoatingParam);
                        DevHeads.MoveUp(headId, 80);

                        oA[0] = DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.X;
                        oA[1] = DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Y;
                        oA[2] = DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Z;
                        String strX = string.Format("{0:N3}", Math.Abs(oA[0] + point3D.X));
                        String strY = string.Format("{0:N3}", Math.Abs(oA[1] + point3D.Y));
                        String strZ = string.Format("{0:N3}", Math.Abs(oA[2] + point3D.Z));
                        DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                            DCStationParam.DCcCoatMotoPram[0].DCcStruCoatPosi.DCChannelOrgPosList96[l].value[0] = Math.Abs(Convert.ToDouble(strX));
                        DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                            DCStationParam.DCcCoatMotoPram[0].DCcStruCoatPosi.DCChannelOrgPosList96[l].value[1] = Math.Abs(Convert.ToDouble(strY));
                        DriverManager.DataManager.DCcSavePrivateConfigData.DCsMachineSingleParam[0].
                            DCStationParam.DCcCoatMotoPram[0].DCcStruCoatPosi.DCChannelOrgPosList96[l].value[2] = Math.Abs(Convert.ToDouble(strZ));
                        DevHeads.MotorOff(headId, 1, 1, 1, 0);
                    }
                }
            });
        }

        private async void MachineXYZ_UnloadTips(object sender, RoutedEventArgs e)
        {
            int headId = int.Parse(head.SelectedItem.ToString());
            await Task.Factory.StartNew(() =>
            {
                // Unloading happens only when the head has a stored origin object. It then drops
                // the tip on channel 1 at that origin, with the base Z equal to the target Z, and
                // turns the motors off afterwards.
                if (DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz != null)
                {
                    lock (DevHeads)
                    {
                        DevHeads.MotorEnable(headId);
                        UnloadTipsMParamWH DropTipParam = new UnloadTipsMParamWH();
                        DropTipParam.armId = 0;
                        DropTipParam.channelCount = 1;
                        DropTipParam.xAxisVal = (float)DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.X;
                        DropTipParam.yAxisVal = (float)DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Y;
                        DropTipParam.zAxisVal = new float[1] { (float)DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Z };
                        DropTipParam.basezAxisVal = (float)DriverManager.DataManager._DCMachineXYZLoadTips[headId - 1].DCmorignXyz.Z;
                        DropTipParam.channelId = new int[1] { 1 };
                        DevHeads.UnloadTips(headId, DropTipParam);
                        DevHeads.MotorOff(headId, 1, 1, 1, 0);

                    }
                }
            });
        }

        private async void MachineXYZ_SetHeadValue(object sender, RoutedEventArgs e)
        {
            // Only a non-empty box continues, and only head 4 accepts a value. This handler reads
            // SelectedValue, while the others read SelectedItem.
            if (tbGrabRDestPos.Text.Length > 0)
            {
                int headId = int.Parse(head.SelectedValue.ToString());
                if (headId == 4)
                {
                    bool result = false;
                    // Text that is not a number gets only a message; the check above only ensures
                    // it is not empty.
                    if (!float.TryParse(tbGrabRDestPos.Text, out float value)) { MessageBox.Show(""); return; }
                    // SetHeadValue runs on a worker task, and its bool result selects which
                    // message is shown after the await.
                    await Task.Factory.StartNew<bool>(() => result = SetHeadValue(value));
                    MessageBox.Show("" + (result ? "" : ""));
                }
                else
                {
                    MessageBox.Show("");
                }
            }
            else
            {
                MessageBox.Show("");
            }
        }

    }
}
