using static DriverLib.Engine.Machine;

namespace DriverTest.UIView
{
    /// <summary>
    /// The mRNA head's lift and encoder setup: its machine, parameters, device, liquid moves,
    /// mixer and tip strip.
    /// </summary>
    public partial class DeviceCalibrationmRNA
    {
        private MRnaDeviceManager mDeviceManger = new MRnaDeviceManager();
        private MRnaMachine macLib;
        private MRNAParamEntity mRNAParamEntity;
        private LiquidOperatinUtil mLiquidOperatinUtil = new LiquidOperatinUtil();
        private MixerConfig mixerConfig = new MixerConfig();
        private StripInfo stripInfo = new StripInfo();

        /// <summary>The head's machine and its parameters, as OnSaveClick takes them again after a save.</summary>
        private void InitializeLift()
        {
            macLib = mDeviceManger.DriverEngine.GetMachineObject();
            mRNAParamEntity = macLib.mRNAParamEntity;
            mLiquidOperatinUtil.mRNAParamEntity = mRNAParamEntity;
        }

        /// <summary>Whether the robot's tips may be unloaded: the robot is one of the machine's.</summary>
        private bool CheckUnloadTips(int robotId)
        {
            return robotId > 0;
        }
    }
}
