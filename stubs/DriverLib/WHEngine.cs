// Stand-in for the robot driver's tip-unload (WH) engine (DriverLib.Engine): the simulated
// station has no alarm and no disc left loaded, its outputs read low and each work step succeeds.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace DriverLib.Engine
{
    public enum FrameOneDO
    {
        SH_Load_Disc_MC_reuse_ok1053 = 1053,
    }

    public enum SH_FrameThree_DO
    {
        SH_RunChannleType_1137 = 1137,
    }

    public enum WH_DOState : uint
    {
        WH_DO_SET_L = 0,
        WH_DO_SET_H = 1,
    }

    public enum AxisAction
    {
        L_UnloadTips_251 = 251,
    }

    public enum UnloadTipsType
    {
        L1_225,
        L2_225,
        Full_451,
    }

    public enum WH_Send_MsgName
    {
        Msg_WHEngine,
    }

    public enum WH_Msg_Cmd
    {
        UpdateAllBtnEnableState,
    }

    public static class SlotEng
    {
        public const string WH_EngineModel_Name = "WH_EngineModel";
    }

    public class WH_EngineModel
    {
        private static readonly WH_EngineModel instance = new WH_EngineModel();

        public bool UnloadMtipsL1L2 { get; set; }

        public static object GetInstance(string name) => instance;
    }

    /// <summary>A line of the engine's log.</summary>
    public class Message
    {
        public string Text { get; private set; }

        public static Message AddLog(string text)
        {
            Trace.WriteLine(text);
            return new Message { Text = text };
        }
        public static void Set(string text) => Trace.WriteLine(text);
    }

    public class WHScan
    {
        private static readonly WHScan instance = new WHScan();
        private readonly Dictionary<string, object> multidimensionalData = new Dictionary<string, object>();

        public static WHScan DriverModel() => instance;

        public bool IsScaning() => false;

        public void SendControlMsg(WH_Send_MsgName name, WH_Msg_Cmd command)
        {
        }

        public void ClearMultidimensionalData(List<string> keys)
        {
            lock (multidimensionalData)
            {
                foreach (string key in keys)
                {
                    if (key != null) multidimensionalData.Remove(key);
                }
            }
        }
    }

    public class WHAxis
    {
        private static readonly WHAxis instance = new WHAxis();

        public static WHAxis DriverModel() => instance;

        public bool WH_IsExistsAlarm() => false;

        public uint GetFrameOneDO(int output) => (uint)WH_DOState.WH_DO_SET_L;

        public int GetFrameThreeDO(int output) => 0;

        /// <summary>Negative results are failures; the simulated station answers 0.</summary>
        public int StopWork(AxisAction action, string caller) => 0;

        public int SetServe(int state, string caller) => 0;

        public int ResetWeightConfigState(AxisAction action, string caller) => 0;

        public Task<bool> DoWork_UnloadTips(AxisAction action) => Task.FromResult(true);
        public Task<bool> DoWork_CheckTipsCover() => Task.FromResult(true);
        public Task<bool> DoWork_WHAxis_UnloadTips_UnloadDisc() => Task.FromResult(true);
        public Task<bool> DoWork_WHAxis_UnloadTips_CheckH() => Task.FromResult(true);
        public Task<bool> DoWork_SH_UnloadTips_CalculateData() => Task.FromResult(true);
        public Task<bool> DoWork_SH_UnloadTips_CheckProbScale() => Task.FromResult(true);
        public Task<bool> DoWork_SH_UnloadTips_OneStep_CalculateXOfset() => Task.FromResult(true);
        public Task<bool> DoWork_SH_UnloadTips_OneStep_451_CalculateXOfset() => Task.FromResult(true);
        public Task<bool> DoWork_SH_UnloadTips_OneStep_CalculateXOfsetBase() => Task.FromResult(true);
        public Task<bool> DoWork_SH_UnloadTips_OneStep_ChannelCalculate_YOfset() => Task.FromResult(true);
        public Task<bool> DoWork_SH_UnloadTips_OneStep_ChannelCalculate_YOfsetBase() => Task.FromResult(true);
        public Task<bool> DoWork_SH_UnloadTips_OneStep_CalculateHMax() => Task.FromResult(true);

        public Task<bool> DoWork_SH_UnloadTips_OneStep_ChannelCalculate_ZOfset(UnloadTipsMParamWH parameters, UnloadTipsType type) => Task.FromResult(true);
        public Task<bool> DoWork_SH_UnloadTips_OneStep_ChannelCalculate_ZOfsetBase(UnloadTipsMParamWH parameters, UnloadTipsType type) => Task.FromResult(true);

        /// <summary>Runs the work on a worker thread and hands back its result.</summary>
        public Task<bool> DoDriverWork_Common(Func<string, bool> work)
        {
            return Task.Run(() => work(string.Empty));
        }
    }
}
