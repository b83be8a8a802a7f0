/*
 * Runs the tip-unload calibration sequence when its button is clicked. Btn_UnloadTips refuses to
 * start while an alarm is raised, or during a scan while the disc output reads high. It then stops
 * work, calls SetServe and resets the weight-config state, returning on any negative result. Next
 * it awaits a fixed chain of driver steps and returns at the first one that reports false, so each
 * step runs only after all earlier ones succeeded. The X, Y and Z offset steps pick separate or
 * combined variants from the engine model's UnloadMtipsL1L2 flag and the channel-type output, and
 * one UnloadTipsMParamWH instance carries the Z results into DoWork_SH_UnloadTips_UpdateMParam.
 */
using DriverLib.Engine;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationSH.xaml
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// 卸吸头 执行选中的吸头通道工作，
        /// 1. 卸吸头  执行选中的吸头通道工作; 
        /// 2. 吸头盖闭合检测
        /// 3. 卸盘   执行选中的盘卸载工作;  位置根据 --载入箱盘类型,--DI位置生成 ，点击保存设置 
        /// 4. 卸吸头检测H轴探针   离开吸头盖，开始卸吸头H轴探针动作
        /// 5. 卸吸头盘盘检测  2工位 离开吸头盖，开始卸盘检测 点击探针后面单位值，点击xy探针轨道 运动
        /// 6. 卸吸头数据检测 //必须先探针动作
        /// 7. 吸头X轴卸载位置计算 完成选中运动的吸头通道；选择单独的451 前后位置
        /// 8. 吸头Y轴卸载位置计算 完成单独的吸头偏移值计算；选择单独的每个吸头
        /// 9. 吸头Z轴卸载H偏移位置 完成选中的吸头的偏移值计算
        /// 10. 吸头Z轴卸载Z轨道位置 完成选中的吸头的偏移值计算
        /// 11. 吸头Z轴卸载偏移编辑 选中运动的吸头通道；完成指定吸头  偏移值计算  37 计算+
        /// </summary>


        private async void Btn_UnloadTips(object sender, RoutedEventArgs e)
        {

            //动作前检测
            //检测;有异常未处理
            if (WHAxis.DriverModel().WH_IsExistsAlarm())
                return;   // 告警检测

            // The disc check runs only while a scan is in progress; otherwise the sequence goes
            // straight to stopping work. The button-state message is sent before the check, so it
            // goes out even when the method then returns.
            if (WHScan.DriverModel().IsScaning())
            {
                //禁用按钮
                WHScan.DriverModel().SendControlMsg(WH_Send_MsgName.Msg_WHEngine, WH_Msg_Cmd.UpdateAllBtnEnableState);

                //判断卸载盘状态
                uint struesSH = WHAxis.DriverModel().GetFrameOneDO((int)FrameOneDO.SH_Load_Disc_MC_reuse_ok1053);
                // Only an exact match with WH_DO_SET_H blocks the sequence; any other raw value of
                // the output lets it continue.
                if (struesSH == (uint)WH_DOState.WH_DO_SET_H)          //  H 已有盘
                {
                    string content = "已有盘未完成卸载，请手动取走，在操作！";
                    // The dialog offers only OK and the method returns whatever is clicked, so the
                    // user has to click the button again after removing the disc.
                    var result = MessageBox.Show(content, "警告", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }

            //1断气
            if (WHAxis.DriverModel().StopWork(AxisAction.L_UnloadTips_251, "[点击卸吸头-StopWork]") < 0)
                return;

            //2断电
            if (WHAxis.DriverModel().SetServe(2, "[点击卸吸头-SetServe]") < 0)
                return;


            //0.
            //重量修改状态值 复位200,切换当前状态的值到200
            if (WHAxis.DriverModel().ResetWeightConfigState(AxisAction.L_UnloadTips_251, "ResetWeightConfigState[点击卸吸头]") < 0)
                return;


            //1 卸吸头  执行选中的吸头的工作;
            bool blSucess;
            // Each awaited step returns false to stop the chain. This method undoes nothing on
            // failure, so the device stays in whatever state the failed step left.
            blSucess = await WHAxis.DriverModel().DoWork_UnloadTips(AxisAction.L_UnloadTips_251);
            if (blSucess == false) return;


            //2. 吸头盖闭合检测  
            blSucess = await WHAxis.DriverModel().DoWork_CheckTipsCover();
            if (blSucess == false) return;

            //3. 卸盘   执行选中的盘卸载工作;  位置根据 --载入箱盘类型,--DI位置生成;  点击保存设置  
            blSucess = await WHAxis.DriverModel().DoWork_WHAxis_UnloadTips_UnloadDisc();
            if (blSucess == false) return;


            //4 卸吸头检测H轴探针   离开吸头盖，开始卸吸头H轴探针动作 
            blSucess = await WHAxis.DriverModel().DoWork_WHAxis_UnloadTips_CheckH();
            if (blSucess == false) return;


            //5 卸吸头盘盘检测  2工位 离开吸头盖，开始卸盘检测 点击探针后面单位值，点击xy探针轨道 运动
            blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_CalculateData();
            if (blSucess == false) return;


            //6  卸吸头数据检测 //必须先探针动作
            blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_CheckProbScale();
            if (blSucess == false) return;

            // The cover check runs a second time, after the probe steps, so the offset
            // calculations below start only once it passes again.
            blSucess = await WHAxis.DriverModel().DoWork_CheckTipsCover();
            if (blSucess == false) return;

            //7 吸头X轴卸载位置计算 完成选中运动的吸头通道；选择单独的451 前后位置
            //Frame2: int_134A     吸头X轨道单独偏移值
            WH_EngineModel Model = WH_EngineModel.GetInstance(SlotEng.WH_EngineModel_Name) as WH_EngineModel;
            // The same flag also selects the Y and Z variants below, so all three offset steps use
            // one mode for a run unless the flag changes in between.
            if (Model.UnloadMtipsL1L2)
            {
                Message msg = Message.AddLog("---LookMsg-卸吸头-X轴偏移量-分离参数模式--");

                // The channel type is read here and again before the Z step, and each read decides
                // only its own step. For example, 0 selects the 225 X calculation and any other
                // value selects the 451 one.
                int runChannleType = WHAxis.DriverModel().GetFrameThreeDO((int)SH_FrameThree_DO.SH_RunChannleType_1137);     //S    吸头卸载对位方式:0-225 1-451
                if (runChannleType == 0)
                    blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_OneStep_CalculateXOfset();
                else
                    blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_OneStep_451_CalculateXOfset();
            }
            else
            {
                Message msg = Message.AddLog("---LookMsg-卸吸头-X轴偏移量-联合参数模式--");
                // Combined mode makes no channel-type choice; the base X calculation runs whatever
                // the output holds.
                blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_OneStep_CalculateXOfsetBase();
            }

            if (blSucess == false) return;

            //8  吸头Y轴卸载位置计算 完成单独的吸头偏移值计算；选择单独的每个吸头
            if (Model.UnloadMtipsL1L2)
            {
                Message msg = Message.AddLog("---LookMsg-卸吸头-Y轴偏移量-分离参数模式--");
                blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_OneStep_ChannelCalculate_YOfset();

            }
            else
            {
                Message msg = Message.AddLog("---LookMsg-卸吸头-Y轴偏移量-联合参数模式--");
                blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_OneStep_ChannelCalculate_YOfsetBase();

            }

            if (blSucess == false) return;


            // 9   吸头Z轴卸载H偏移位置 完成选中的吸头的偏移值计算
            blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_OneStep_CalculateHMax();
            if (blSucess == false) return;


            //10  吸头Z轴卸载Z轨道位置 完成选中的吸头的偏移值计算
            UnloadTipsMParamWH WH_UnloadTipsMParamWH = new UnloadTipsMParamWH();
            // In separate mode with type 0, the Z offset is computed twice on the same parameter
            // object, L2_225 first and then L1_225, and either failure stops the sequence. Any
            // other type and combined mode both pass Full_451 and differ only in the method
            // called.
            if (Model.UnloadMtipsL1L2)
            {
                int runChannleType = WHAxis.DriverModel().GetFrameThreeDO((int)SH_FrameThree_DO.SH_RunChannleType_1137);     //S    吸头卸载对位方式:0-225 1-451

                if (runChannleType == 0)   // 225
                {
                    blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_OneStep_ChannelCalculate_ZOfset(WH_UnloadTipsMParamWH, UnloadTipsType.L2_225);
                    if (blSucess == false) return;

                    blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_OneStep_ChannelCalculate_ZOfset(WH_UnloadTipsMParamWH, UnloadTipsType.L1_225);
                    if (blSucess == false) return;
                }
                else   //  451
                {
                    blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_OneStep_ChannelCalculate_ZOfset(WH_UnloadTipsMParamWH, UnloadTipsType.Full_451);
                    if (blSucess == false) return;
                }

            }
            else
            {
                blSucess = await WHAxis.DriverModel().DoWork_SH_UnloadTips_OneStep_ChannelCalculate_ZOfsetBase(WH_UnloadTipsMParamWH, UnloadTipsType.Full_451);
                if (blSucess == false) return;
            }

            //11  吸头Z轴卸载偏移编辑 选中运动的吸头通道；完成指定吸头  偏移值计算
            blSucess = await DoWork_SH_UnloadTips_UpdateMParam(WH_UnloadTipsMParamWH);
            // Because the handler is async void, nothing awaits it, and an exception from any
            // awaited step surfaces on the UI thread's context rather than to a caller.
            if (blSucess == false) return;

        }

        /// <summary>
        /// Gathers the five record key names from the parameter object filled by the Z steps and
        /// clears the scan's multidimensional data for them inside DoDriverWork_Common. The lambda
        /// always returns true, so a false result can come only from DoDriverWork_Common.
        /// </summary>
        private async Task<bool> DoWork_SH_UnloadTips_UpdateMParam(UnloadTipsMParamWH uTipsMParam)
        {

            System.Collections.Generic.List<string> listFileKeyName = new System.Collections.Generic.List<string>();
            listFileKeyName.Clear();
            listFileKeyName.Add(uTipsMParam.vTestTipsRecordX);
            listFileKeyName.Add(uTipsMParam.vTestTipsRecordY);
            listFileKeyName.Add(uTipsMParam.vTestTipsRecordZ);
            listFileKeyName.Add(uTipsMParam.vTestTipsRecordBase);
            listFileKeyName.Add(uTipsMParam.vTestTipsRecordBaseZ);
            return await WHAxis.DriverModel().DoDriverWork_Common((msg) =>

            {
                WHScan Scan = WHScan.DriverModel();
                // The keys are passed in Add order (X, Y, Z, Base, BaseZ), and duplicate or null
                // names are passed through unchanged.
                Scan.ClearMultidimensionalData(listFileKeyName);
                return true;
            });
        }//DoWork_SH_UnloadTips_UpdateMParam

    }
}
