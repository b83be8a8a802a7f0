/*
 * Runs calibration moves of the device's arms through MethodAction.Instance. The moves are a tip
 * load, aspirate and unload cycle, a two-step handover between the dispensing-station modules with
 * index 42 and 43, and two grip transports from MvPosition to the SucX/SucY/SucZ target. Each
 * routine builds its parameter objects from the control's shared state: MvPosition, the Suc
 * coordinates, BusLiquidHeight and RvOffsetHandsOfDispensingStation. It runs every hardware call
 * on a thread-pool task and awaits it, so the UI thread is not blocked while the arm moves. An
 * HxResult that tests false ends the routine before any later step, and the HxResult is handed
 * back as the bool the Task carries.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DriverLibrary;
using System.Windows.Controls;
using System.Windows.Threading;
using DriverTest.UIView.Common;
using DriverManager;
using Microsoft.Win32;
using DriverTest.Common;
using System.Windows;
using DriverLib.Engine;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        /// <summary>
        /// Loads a tip, aspirates and unloads it in that order, each on its own background task. It
        /// stops at the first failed result, so no aspirate is attempted without a tip.
        /// </summary>
        public async Task<bool> MoveJZ_2()
        {
            // The counter goes up on every call, even when a later step fails.
            MachineBase.ShareWareHouse.LeakDetectNum++;
            // The tip is taken from MvPosition's area and region, with MvPosition.ArmId filled in
            // as Row, small tips and a single pipettor.
            LoadTipsMParamWH mPa = new LoadTipsMParamWH
            {
                Area_Id = MvPosition.Area_Id,
                Region = MvPosition.Region,
                Row = MvPosition.ArmId,
                Tip_Types = TipTypes.TipsSmall,
                pipettor = TipPipetorCount.eSigle,
            };
            // Aspirates a volume of 100 with 20 of restore air at the same area, region and Row as
            // the tip load, with a zero source offset and the control's current BusLiquidHeight.
            AspirateMParamWH aspirateMParamWH = new AspirateMParamWH
            {
                Area_Id = MvPosition.Area_Id,
                Region = MvPosition.Region,
                Row = MvPosition.ArmId,
                Vol = 100,
                SourceAOffset = new ShareWareHouse.Offset(),
                RestoreAir_Vol = 20,
                BusLiquidHeight = BusLiquidHeight
            };
            // The unload names no area or region, only the single pipettor and Pull_Ok_Home.
            UnloadTipsMParamWH unloadTipsMParamWH = new UnloadTipsMParamWH
            {
                Pull_Ok_Home = true,
                pipettor = TipPipetorCount.eSigle,
          
            };
            // If a step fails, the returned HxResult is that step's own result.
            HxResult hr = default(HxResult);
            // hr is written inside the lambda on another thread; awaiting the task before testing
            // hr makes sure the step's result has been stored.
            await Task.Run(() => hr = MethodAction.Instance.LoadTip(mPa));
            if (!hr) return hr;
            await Task.Run(() => hr = MethodAction.Instance.Aspirate(aspirateMParamWH));
            if (!hr) return hr;
            await Task.Run(() => hr = MethodAction.Instance.UnloadTip(unloadTipsMParamWH));
            if (!hr) return hr;
            return hr;
        }
        /// <summary>
        /// Hands an object between two dispensing-station modules with two Choice calls, the first
        /// on module 42 and the second on module 43. Both use handOver_Z as Ph_Z and open the grip
        /// 115 lower; for example, a handOver_Z of 200 gives a Ph_ZOpenGirp of 85.
        /// </summary>
        public async Task<bool> MoveToHandHold()
        {
            HxResult hr = default(HxResult);
            //模块
            var llist= MachineBase.Layout.Modules.BindingSource.ToList();
            // These lookups give null when no module with this index has a Handler, and the
            // LocsPos reads below would then throw.
            var DispensingStation1 = llist.FirstOrDefault(i => i.index == 43 && i.Handler != null);
            var DispensingStation2 = llist.FirstOrDefault(i => i.index == 42 && i.Handler != null);

            // The first Choice does not push, and stands 150 past module 42's first location in X;
            // a LocsPos[0].X of 400 gives a Ph_X of 550.
            ChoiceMParamWH Mb = new ChoiceMParamWH
            {
                 Region=ShareWareHouse.Region.hand_HandOver_OfDeviceTransfer_3,
                Ph_X = DispensingStation2.LocsPos[0].X + 150,
                Ph_Y = DispensingStation2.LocsPos[0].Y,
                Ph_Z = (float)RvOffsetHandsOfDispensingStation.handOver_Z,
                Ph_ZOpenGirp= (float)RvOffsetHandsOfDispensingStation.handOver_Z -115,
                IsPush=false,
                 module=DispensingStation2,
            };
            // The first handover must succeed before the second one is attempted.
            await Task.Run(() => hr = MethodAction.Instance.Choice(Mb));
            if (!hr) return hr;
            // The second Choice mirrors the first: it subtracts 150 from module 43's first X and
            // pushes.
            ChoiceMParamWH Ma = new ChoiceMParamWH
            {
                Region = ShareWareHouse.Region.HandAndHand_GrabDisT_621,
                Ph_X = DispensingStation1.LocsPos[0].X - 150,
                Ph_Y = DispensingStation1.LocsPos[0].Y,
                Ph_Z = (float)RvOffsetHandsOfDispensingStation.handOver_Z,
                Ph_ZOpenGirp = (float)RvOffsetHandsOfDispensingStation.handOver_Z - 115,
                IsPush = true,
                module = DispensingStation1,
            };
            await Task.Run(() => hr = MethodAction.Instance.Choice(Ma));
            if (!hr) return hr;
            return hr;
        }
        /// <summary>
        /// Moves the gripper from MvPosition to the Suc target, widening X by 3 at each end. For
        /// example, Ph_X 100 and SucX 200 give a Source_X of 97 and a Traget_X of 203, while Y and
        /// Z are passed unchanged.
        /// </summary>
        public async Task<bool> MoveJZOffset()
        {
            HxResult hr = default(HxResult);
           
            // Block is turned off only for the SUC4 location together with the Stopper interval.
            var  BUll = true;
            // For example, SUC4 with any other interval keeps Block true, and any other location
            // keeps it true whatever the interval.
            if (MoveLocation == Common.StationLocation.SUC4)
            {
                if (Interval == Common.StationInterval.Stopper) BUll = false;
            }
            var mP = new GripTransportMParam
            {
                Region = MvPosition.Region,
                ZOpen = 0,
                ZCloseCorrection = 0,
                Source_X = MvPosition.Ph_X- 3,
                Source_Y = MvPosition.Ph_Y,
                Source_Z = MvPosition.Ph_Z,
                Traget_X = SucX + 3,
                Traget_Y = SucY,
                Traget_Z = SucZ,
                ZRaw = false,
                Rotate = true,
                Method = GripTransportMParam.TransportMethod.Move,
                SpPos = false,
                Block = BUll,
                RotateArm =0,
                Pass = null,
                Type = GripTransportMParam.TransType.Grip,

            };
            await Task.Run(() => hr = MethodAction.Instance.Transfer(mP));
            return hr;
        }
        /// <summary>
        /// Performs the same 3-wider X transport as MoveJZOffset, but always in the
        /// hand_THblock_HandOver region, with ZOpen -2 and Block always true.
        /// </summary>
        public async Task<bool> MoveToTH()
        {
            HxResult hr = default(HxResult);
            var mP = new GripTransportMParam
            {
                Region = ShareWareHouse.Region.hand_THblock_HandOver,
                ZOpen = -2,
                ZCloseCorrection = 0,
                Source_X = MvPosition.Ph_X - 3,
                Source_Y = MvPosition.Ph_Y,
                Source_Z = MvPosition.Ph_Z,
                Traget_X = SucX + 3,
                Traget_Y = SucY,
                Traget_Z = SucZ,
                ZRaw = false,
                Rotate = true,
                Method = GripTransportMParam.TransportMethod.Move,
                SpPos = false,
                Block = true,
                RotateArm = 0,
                Pass = null,
                Type = GripTransportMParam.TransType.Grip,


            };
            await Task.Run(() => hr = MethodAction.Instance.Transfer(mP));
            if (!hr) return hr;
            return hr;
        }
    }
}
