/*
 * Provides step-by-step debug routines and button handlers that drive needle pumps on a
 * calibration user control. Each *_f routine runs on the thread pool and takes the MisPump behind
 * a BndNeedle. It asks the pump for a PumpTask through CreatePumpTask, fills in the task type,
 * volumes, speeds and position records, and returns the HxResult of ExeTask. The aliquot routines
 * clamp the requested volume to the syringe capacity and then to capacity minus the configured
 * wash volume, and they reject volumes below the pump minimum. The button handlers await these
 * routines or machine-level calls (tip load and unload, choice, ultrasonic distance measure), stop
 * the task queue on some failures and finish with a message box.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using PropertyChanged;
using System.Windows.Media.Effects;
using MahApps.Metro.Controls;
using DataRWDalDrive;
using DriverLib.Engine;
using Newtonsoft.Json;
using DriverLibrary;
using static DriverLib.Engine.DebugManager;
using static DriverLib.Engine.AllAbout;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {



        #region 单步调试

        /// <summary>
        /// Aliquots a fixed 300 from NeedleF, aspirating at position 36 and dispensing at 12, with
        /// a wash position at 67. It returns an APIerror result when the volume is below the pump
        /// minimum, or the CreatePumpTask result unchanged when that is not Normal.
        /// </summary>
        public async Task<HxResult> AliquotSE_f()
        {
            return await Task<HxResult>.Run(async () =>
            {

                HxResult RvObj = new HxResult();

                // Hard cast: if NeedleF is not a BndNeedle, the cast throws an
                // InvalidCastException inside the task rather than returning an HxResult.
                BndNeedle bndNeedle = (BndNeedle)NeedleF;

                // The pump is reached through the needle's pu_Target.p_Target chain and must be a
                // MisPump for this cast to succeed.
                MisPump mispump = (MisPump)bndNeedle.pu_Target.p_Target;

                double volnum = 300;

                EvTime ConfigEvTime = GetRunProcedure().GetConfig<EvTime>();

                // The wash volume comes from the pool's CleanIops setting. The same value limits
                // the aliquot, sets CleanBeforeVol and fills the wash position, so all three stay
                // equal.
                var WashingVol = GetPool0().GetConfig<CleanEvCfg>().CleanIops;

                double PrcVol = (double)volnum;

                // This is the first clamp, against syringe capacity alone. For example, with
                // ToMaxVol 250 the 300 request becomes 250 here, before the wash check runs.
                if (PrcVol > mispump.ToMaxVol)
                {
                    HxLogService.Warn($"目标反应杯加样量{PrcVol}大于注射器容积{mispump.ToMaxVol}，将移液量改为{mispump.ToMaxVol}");
                    PrcVol = mispump.ToMaxVol;
                }


                // The minimum check runs after the capacity clamp but before the wash clamp, so it
                // tests the volume before the wash volume is subtracted.
                if (PrcVol < mispump.pump_Volcalct)
                {
                    HxLogService.Warn($"需要加样量{PrcVol},小于泵最小加样量{mispump.pump_Volcalct}");
                    return new HxResult { HxError = HxErrorEnum.APIerror, HxMessage = $"需要加样量{PrcVol},小于泵最小加样量{mispump.pump_Volcalct}" };
                }



                // If it fires, the aliquot becomes ToMaxVol minus WashingVol, so that liquid plus
                // wash fits the syringe. Example: ToMaxVol 500 and WashingVol 250 turn the 300
                // request into 250.
                if (PrcVol + WashingVol > mispump.ToMaxVol)
                {
                    HxLogService.Warn($"目标反应杯加样量{PrcVol},加上清洗液体积大于注射器容积{mispump.ToMaxVol}，将移液量改为{mispump.ToMaxVol}");
                    PrcVol = mispump.ToMaxVol - WashingVol;
                }

                // CreatePumpTask returns an HxResult whose Tag carries the new PumpTask; any
                // non-Normal result is handed straight back to the caller.
                var createpub = mispump.CreatePumpTask();

                if (createpub.HxError != HxErrorEnum.Normal)
                {
                    return createpub;
                }




                // The `as` cast gives null if Tag holds something else; every assignment below
                // assumes a PumpTask is present.
                PumpTask pumptask = createpub.Tag as PumpTask;

                pumptask.Task_Type = PumpTaskType.Aliquot;



                // The pre-clean uses the same WashingVol as the wash position, and both clean and
                // blend references are set to CleanE.
                pumptask.CleanBeforeVol = WashingVol;

                pumptask.Cleantaskref = PumpTaskType.CleanE;

                pumptask.BlendTaskref = PumpTaskType.CleanE;


                // AliqVol and the sampling position's Aspvoluref both take PrcVol, so the final
                // clamped value reaches both.
                pumptask.AliqVol = PrcVol;
                //没有速度要求，搅拌口有一个默认速度
                pumptask.Aspspdref = DefaultMark.defaultSpd;
                pumptask.Dspspdref = DefaultMark.defaultSpd;

                // The air gap comes from the system configuration, unlike the patrol routines,
                // which fix it at 5.
                pumptask.AirVol = RunProcedure.GetRunProcedure().GetConfig<SysCfg>().AirVol;

                pumptask.TargetComb = 0;


                // There is a single sampling record: aspirate at 36, dispense at 12, in Instance
                // mode.
                SamplingPos samploc = new SamplingPos();


                samploc.UsedModel.value = UsedModel.Instance;


                samploc.Aspvoluref = PrcVol;


                samploc.Aspposref = 36;



                samploc.Dspposref = 12;

                pumptask.stamplPos.Add(samploc);





                // The wash record places WashingVol at position 67 and is the only cleanPos entry
                // for this task.
                CleanPos washloc = new CleanPos();


                washloc.UsedModel.value = UsedModel.Instance;



                washloc.Cleanvoluref = WashingVol;


                washloc.Cleanposref = 67;


                pumptask.cleanPos.Add(washloc);

                // ExeTask runs synchronously on the pool thread, and its result is the routine's
                // result.
                RvObj = pumptask.ExeTask();



                return RvObj;

            });

        }

        /// <summary>
        /// This overload follows the same clamping steps as AliquotSE_f, but takes the needle and
        /// an integer volume. It reads the wash volume from CleanE and uses Complex mode,
        /// aspirating at 30 and dispensing at 65. Cleaning goes through CleanComplex, and no wash
        /// position is added.
        /// </summary>
        public async Task<HxResult> WESExcComplexSample_f(BndNeedle bndNeedle, int vol)
        {
            return await Task<HxResult>.Run(async () =>
               {

                   HxResult RvObj = new HxResult();

                   MisPump mispump = (MisPump)bndNeedle.pu_Target.p_Target;

                   double volnum = vol;

                   EvTime ConfigEvTime = GetRunProcedure().GetConfig<EvTime>();

                   // Here CleanE is the wash volume, used both for the capacity-minus-wash limit
                   // and as CleanBeforeVol.
                   var WashingVol = GetPool0().GetConfig<CleanEvCfg>().CleanE;

                   double PrcVol = (double)volnum;

                   if (PrcVol > mispump.ToMaxVol)
                   {
                       HxLogService.Warn($"目标反应杯加样量{PrcVol}大于注射器容积{mispump.ToMaxVol}，将移液量改为{mispump.ToMaxVol}");
                       PrcVol = mispump.ToMaxVol;
                   }


                   if (PrcVol < mispump.pump_Volcalct)
                   {
                       HxLogService.Warn($"需要加样量{PrcVol},小于泵最小加样量{mispump.pump_Volcalct}");
                       return new HxResult { HxError = HxErrorEnum.APIerror, HxMessage = $"需要加样量{PrcVol},小于泵最小加样量{mispump.pump_Volcalct}" };
                   }



                   // Worked example: vol 150, ToMaxVol 250 and CleanE 120 give 270 > 250, so
                   // PrcVol becomes 250 − 120 = 130.
                   if (WashingVol + PrcVol > mispump.ToMaxVol)
                   {
                       HxLogService.Warn($"目标反应杯加样量{PrcVol},加上清洗液体积大于注射器容积{mispump.ToMaxVol}，将移液量改为{mispump.ToMaxVol}");
                       PrcVol = mispump.ToMaxVol - WashingVol;
                   }

                   var createpub = mispump.CreatePumpTask();

                   if (createpub.HxError != HxErrorEnum.Normal)
                   {
                       return createpub;
                   }




                   PumpTask pumptask = createpub.Tag as PumpTask;

                   pumptask.Task_Type = PumpTaskType.Aliquot;


                   pumptask.CleanBeforeVol = WashingVol;



                   // SamplingLiqPart is 30, the same value as the aspirate position set below.
                   pumptask.SamplingLiqPart = 30;

                   pumptask.Cleantaskref = PumpTaskType.CleanComplex;


                   pumptask.AliqVol = PrcVol;
                   //没有速度要求，搅拌口有一个默认速度

                   pumptask.Aspspdref = DefaultMark.defaultSpd;

                   pumptask.Dspspdref = DefaultMark.defaultSpd;

                   pumptask.AirVol = RunProcedure.GetRunProcedure().GetConfig<SysCfg>().AirVol;

                   pumptask.TargetComb = 0;


                   SamplingPos samploc = new SamplingPos();


                   samploc.UsedModel.value = UsedModel.Complex;



                   samploc.Aspvoluref = PrcVol;


                   samploc.Aspposref = 30;



                   samploc.Dspposref = 65;



                   // Only the sampling record is added; cleaning is described solely by
                   // CleanBeforeVol and Cleantaskref.
                   pumptask.stamplPos.Add(samploc);


                   RvObj = pumptask.ExeTask();

                   return RvObj;

               });
        }
        /// <summary>
        /// 制定电容液体积后，根据电容液体积计算加样量
        /// </summary>
        /// <param name="checkVolu"></param>
        /// <returns></returns>
        public async Task<HxResult> WESExcComplexSample_f(double checkVolu, BndNeedle bndNeedle)
        {
            return await Task<HxResult>.Run(async () =>
            {

                HxResult RvObj = new HxResult();

                MisPump mispump = (MisPump)bndNeedle.pu_Target.p_Target;

                // The aliquot is derived as capacity minus checkVolu. For example, ToMaxVol 500
                // and checkVolu 100 give 400; with CleanE 150 the wash clamp then turns 400 into
                // 350. The capacity clamp fires only for a negative checkVolu. A checkVolu close
                // to ToMaxVol drops below pump_Volcalct and returns APIerror.
                double volnum = mispump.ToMaxVol - checkVolu;

                EvTime ConfigEvTime = GetRunProcedure().GetConfig<EvTime>();

                var WashingVol = GetPool0().GetConfig<CleanEvCfg>().CleanE;

                double PrcVol = (double)volnum;

                if (PrcVol > mispump.ToMaxVol)
                {
                    HxLogService.Warn($"目标反应杯加样量{PrcVol}大于注射器容积{mispump.ToMaxVol}，将移液量改为{mispump.ToMaxVol}");
                    PrcVol = mispump.ToMaxVol;
                }


                if (PrcVol < mispump.pump_Volcalct)
                {
                    HxLogService.Warn($"需要加样量{PrcVol},小于泵最小加样量{mispump.pump_Volcalct}");
                    return new HxResult { HxError = HxErrorEnum.APIerror, HxMessage = $"需要加样量{PrcVol},小于泵最小加样量{mispump.pump_Volcalct}" };
                }



                if (WashingVol + PrcVol > mispump.ToMaxVol)
                {
                    HxLogService.Warn($"目标反应杯加样量{PrcVol},加上清洗液体积大于注射器容积{mispump.ToMaxVol}，将移液量改为{mispump.ToMaxVol}");
                    PrcVol = mispump.ToMaxVol - WashingVol;
                }

                var createpub = mispump.CreatePumpTask();

                if (createpub.HxError != HxErrorEnum.Normal)
                {
                    return createpub;
                }




                PumpTask pumptask = createpub.Tag as PumpTask;

                pumptask.Task_Type = PumpTaskType.Aliquot;


                pumptask.CleanBeforeVol = WashingVol;

                // This overload uses the same Complex settings as the integer overload: liquid
                // part 30, CleanComplex cleaning, aspirate 30, dispense 65.
                pumptask.SamplingLiqPart = 30;

                pumptask.Cleantaskref = PumpTaskType.CleanComplex;


                pumptask.AliqVol = PrcVol;
                //没有速度要求，搅拌口有一个默认速度

                pumptask.Aspspdref = DefaultMark.defaultSpd;
                pumptask.Dspspdref = DefaultMark.defaultSpd;

                pumptask.AirVol = RunProcedure.GetRunProcedure().GetConfig<SysCfg>().AirVol;

                pumptask.TargetComb = 0;



                SamplingPos samploc = new SamplingPos();


                samploc.UsedModel.value = UsedModel.Complex;



                samploc.Aspvoluref = PrcVol;


                samploc.Aspposref = 30;



                samploc.Dspposref = 65;



                pumptask.stamplPos.Add(samploc);




                RvObj = pumptask.ExeTask();



                return RvObj;

            });
        }

        /// <summary>
        /// 样本探针执行巡查动作
        /// </summary> 
        public async Task<HxResult> SampleNeedle_f(BndNeedle bndNeedle)
        {
            // Runs a patrol move on a sample needle as an Aspirate task with zero volume and
            // liquid detection on. Nothing is clamped or validated before CreatePumpTask.
            return await Task<HxResult>.Run(async () =>
              {

                  HxResult RvObj = new HxResult();

                  MisPump mispump = (MisPump)bndNeedle.pu_Target.p_Target;

                  // Both error counters on the needle are reset on every call, before the task is
                  // created, so a failed CreatePumpTask still leaves them at zero.
                  bndNeedle.AddErrors = 0;
                  //顺序加载过液体的时候进行使用
                  bndNeedle.LoddTipsErrors = 0;

                  var createpub = mispump.CreatePumpTask();

                  if (createpub.HxError != HxErrorEnum.Normal)
                  {
                      return createpub;
                  }

                  PumpTask pumptask = createpub.Tag as PumpTask;

                  pumptask.Task_Type = PumpTaskType.Aspirate;


                  // No liquid volume is requested, and the air gap is fixed at 5 instead of coming
                  // from the system configuration.
                  pumptask.AspirateVolum = 0;

                  pumptask.AirVol = 5;

                  var tsampl = new RyAspPos();

                  //获取当前泵的状态

                  tsampl.Pumpvolu = mispump.CurrPosi;

                  // DetectionMark is set and the pump's current position is recorded as Pumpvolu,
                  // so the record starts from the pump's present state.
                  tsampl.DetectionMark = true;

                  tsampl.UsedModel.value = UsedModel.Instance;

                  // Overrun is 3 and the reference is offset by it: 36 − 3 = 33, where 36 matches
                  // AliquotSE_f's aspirate position.
                  tsampl.Overrun = 3;

                  tsampl.Ryaspref = 36 - 3;

                  tsampl.AspSpeed = DefaultMark.InsAspSpd;

                  pumptask.rpAsp.Add(tsampl);




                  RvObj = pumptask.ExeTask();


                  return RvObj;

              });

        }

        /// <summary>
        /// WES探针执行巡查动作
        /// </summary> 
        public async Task<HxResult> ComplexNeedle_f(BndNeedle bndNeedle)
        {
            // Runs the same patrol as SampleNeedle_f, but in Complex mode with reference 30 − 3 =
            // 27 and a type label. It does not reset the needle's error counters.
            return await Task<HxResult>.Run(async () =>
               {

                   HxResult RvObj = new HxResult();

                   MisPump mispump = (MisPump)bndNeedle.pu_Target.p_Target;



                   var createpub = mispump.CreatePumpTask();

                   if (createpub.HxError != HxErrorEnum.Normal)
                   {
                       return createpub;
                   }

                   PumpTask pumptask = createpub.Tag as PumpTask;

                   pumptask.Task_Type = PumpTaskType.Aspirate;


                   pumptask.AspirateVolum = 0;

                   pumptask.AirVol = 5;

                   var tsampl = new RyAspPos();

                   //获取当前泵的状态

                   tsampl.Pumpvolu = mispump.CurrPosi;

                   tsampl.DetectionMark = true;

                   tsampl.UsedModel.value = UsedModel.Complex;

                   tsampl.Overrun = 3;

                   tsampl.Ryaspref = 30 - 3;

                   // typeName is the only field set here that SampleNeedle_f leaves unset.
                   tsampl.typeName = "复合物探针底部";



                   tsampl.AspSpeed = DefaultMark.InsAspSpd;

                   pumptask.rpAsp.Add(tsampl);




                   RvObj = pumptask.ExeTask();


                   return RvObj;

               });

        }



        /// <summary>
        /// 取样
        /// 配置参数来源
        /// </summary>
        /// <param name="bndNeedle"></param>
        /// <param name="vol">取样体积</param>
        /// <param name="sampl">振荡位置</param>
        /// <param name="rateAdd">添加值，针对样本和复合物的分倍稀释</param>
        /// <returns></returns>
        public async Task<HxResult> AspirateLiquid_f(BndNeedle bndNeedle, int vol, double sampl, int rateAdd)
        {
            // Aspirates vol at height sampl, then dispenses it at a position derived from rateAdd.
            // Aspvalculate must return Normal before the task is filled in; otherwise an APIerror
            // naming the pump is returned.
            return await Task<HxResult>.Run(async () =>
            {

                HxResult RvObj = new HxResult();

                MisPump mispump = (MisPump)bndNeedle.pu_Target.p_Target;

                var createpub = mispump.CreatePumpTask();

                if (createpub.HxError != HxErrorEnum.Normal)
                {
                    return createpub;
                }

                // Wash volume and clean type both use the CleanSample configuration.
                var WashingVol = GetPool0().GetConfig<CleanEvCfg>().CleanSample;


                // This check runs after CreatePumpTask, so on failure a task has already been
                // created but is never executed.
                if (mispump.Aspvalculate().HxError != HxErrorEnum.Normal)
                {
                    return new HxResult(HxErrorEnum.APIerror, $"泵{mispump.pump_Name}计算出吸样空间出错");
                }


                double airMaxvol = mispump.ToMaxVol;

                double Overrun = 0.5;

                double samSpe = DefaultMark.InsAspSpd;

                int AddAspO = 10 + rateAdd;

                PumpTask pumptask = createpub.Tag as PumpTask;

                pumptask.Task_Type = PumpTaskType.Aspirate;

                pumptask.CleanBeforeVol = WashingVol;

                pumptask.Cleantaskref = PumpTaskType.CleanSample;

                pumptask.AspirateVolum = vol;

                // The air gap is computed by the pump from its full capacity, ToMaxVol.
                pumptask.AirVol = mispump.AirVol(airMaxvol);

                var tsampl = new RyAspPos();

                //获取当前泵的状态

                tsampl.Pumpvolu = mispump.CurrPosi;

                tsampl.DetectionMark = true;

                tsampl.UsedModel.value = UsedModel.Instance;

                tsampl.Overrun = Overrun;

                // The reference height is sampl minus the 0.5 overrun; for example, sampl 20 gives
                // 19.5.
                tsampl.Ryaspref = sampl - Overrun;

                tsampl.AspSpeed = samSpe;

                pumptask.rpAsp.Add(tsampl);

                // The second RyAspPos is a dispense record of the same vol. It is added to rpAsp
                // after the aspirate record, in the same list.
                var tvac = new RyAspPos();

                tvac.UsedModel.value = UsedModel.Instance;

                pumptask.Dspspdref = DefaultMark.defaultSpd;

                tvac.Dspposref = AddAspO < 10 ? 10 : AddAspO;

                tvac.Dspvoluref = vol;

                pumptask.rpAsp.Add(tvac);

                RvObj = pumptask.ExeTask();


                return RvObj;

            });
        }


        #endregion





        /// <summary>
        /// Adds "test" and "ReEssay" to the machine's InitParm on every click before running
        /// AliquotSE_f. On a non-Normal result it stops the queue and shows the message.
        /// </summary>
        private async void Button_Copy10_Click(object sender, RoutedEventArgs e)
        {
            BndNeedle bndNeedle = (BndNeedle)NeedleF;

            GetMachine().InitParm.Add("test");

            //足量添加样本管
            GetMachine().InitParm.Add("ReEssay");

            var a = await AliquotSE_f();

            if (a.HxError != HxErrorEnum.Normal)
            {
                QueueTaskControl.Instance.StopEvent();
                System.Windows.MessageBox.Show(a.HxMessage, "错误");
                return;
            }

            System.Windows.MessageBox.Show("执行实验结束");
        }

        /// <summary>
        /// Runs the integer aliquot overload on NeedleF with 150 and stops the queue on failure.
        /// </summary>
        private async void Button_Copy18_Click(object sender, RoutedEventArgs e)
        {
            BndNeedle bndNeedle = (BndNeedle)NeedleF;
            var a = await WESExcComplexSample_f(bndNeedle, 150);
            if (a.HxError != HxErrorEnum.Normal)
            {
                QueueTaskControl.Instance.StopEvent();
                System.Windows.MessageBox.Show(a.HxMessage, "错误");
                return;
            }



            System.Windows.MessageBox.Show("执行实验结束");
        }

        /// <summary>
        /// Builds the AspirateLiquid_f task inline on SampleF with vol 100, height UsedModel.ReHigh
        /// and rateAdd 5, so the dispense position is 15. Unlike the other handlers, it does not
        /// stop the queue on failure.
        /// </summary>
        private async void Button_Copy9_Click(object sender, RoutedEventArgs e)
        {


            BndNeedle bndNeedle = (BndNeedle)SampleF;

            int vol = 100;

            int sampl = UsedModel.ReHigh;

            int rateAdd = 5;

            var b = Task<HxResult>.Run(async () =>
               {

                   HxResult RvObj = new HxResult();

                   MisPump mispump = (MisPump)bndNeedle.pu_Target.p_Target;

                   var createpub = mispump.CreatePumpTask();

                   if (createpub.HxError != HxErrorEnum.Normal)
                   {
                       return createpub;
                   }

                   var WashingVol = GetPool0().GetConfig<CleanEvCfg>().CleanSample;


                   if (mispump.Aspvalculate().HxError != HxErrorEnum.Normal)
                   {
                       return new HxResult(HxErrorEnum.APIerror, $"泵{mispump.pump_Name}计算出吸样空间出错");
                   }


                   double airMaxvol = mispump.ToMaxVol;

                   double Overrun = 0.5;

                   double samSpe = DefaultMark.InsAspSpd;

                   int AddAspO = 10 + rateAdd;

                   PumpTask pumptask = createpub.Tag as PumpTask;

                   pumptask.Task_Type = PumpTaskType.Aspirate;

                   pumptask.CleanBeforeVol = WashingVol;

                   pumptask.Cleantaskref = PumpTaskType.CleanSample;

                   pumptask.AspirateVolum = vol;

                   pumptask.AirVol = mispump.AirVol(airMaxvol);

                   var tsampl = new RyAspPos();

                   //获取当前泵的状态

                   tsampl.Pumpvolu = mispump.CurrPosi;

                   tsampl.DetectionMark = true;

                   tsampl.UsedModel.value = UsedModel.Instance;

                   tsampl.Overrun = Overrun;

                   tsampl.Ryaspref = sampl - Overrun;

                   tsampl.AspSpeed = samSpe;

                   pumptask.rpAsp.Add(tsampl);

                   var tvac = new RyAspPos();

                   tvac.UsedModel.value = UsedModel.Instance;

                   pumptask.Dspspdref = DefaultMark.defaultSpd;

                   tvac.Dspposref = AddAspO < 10 ? 10 : AddAspO;

                   tvac.Dspvoluref = vol;

                   pumptask.rpAsp.Add(tvac);

                   RvObj = pumptask.ExeTask();


                   return RvObj;

               });

            var a = await b;
            if (a.HxError != HxErrorEnum.Normal)
            {
                System.Windows.MessageBox.Show(a.HxMessage, "错误");
                return;
            }



            System.Windows.MessageBox.Show("执行实验结束");

        }

        /// <summary>
        /// Measures distance ultrasonically for UltrasonicRight in mode "E". A non-null result is
        /// logged and the handler returns without a message, so the message box appears only when
        /// the call returns null.
        /// </summary>
        private async void Button_Copy13_Click(object sender, RoutedEventArgs e)
        {
            BndNeedle bndNeedle = (BndNeedle)UltrasonicRight;


            var a = await Task<HxResult>.Run(() =>
               {
                   // GetMachine() is hard-cast to MethodAction for DistanceMeasure.
                   return ((MethodAction)GetMachine()).DistanceMeasure(new UltrasonicMParam
                   {
                       NeedleName = bndNeedle.Target_Name,
                       Method = new Method(MethodAction.Instance),
                       Modname = "E"
                   });
               });
            if (a != null)
            {
                HxLogService.mLogWrite(a);
                return;
            }


            System.Windows.MessageBox.Show("执行实验结束");
        }

        /// <summary>
        /// 加载清洗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Button_Copy20_Click(object sender, RoutedEventArgs e)
        {
            // Loads tips with IsCalibrat set. A non-null result is logged and stops the queue, but
            // the completion message is shown either way.
            var a = await Task<HxResult>.Run(() =>
              {
                  return GS_Machine.LoadTip(new LoadTipsMParamWH()
                  {
                      Method = new Method(MethodAction.Instance),
                      IsCalibrat = true//校样过
                  });
              });
            if (a != null)
            {
                HxLogService.mLogWrite(a);
                QueueTaskControl.Instance.StopEvent();
            }

            System.Windows.MessageBox.Show("执行实验结束");
        }

        /// <summary>
        /// Loads tips the same way as Button_Copy20_Click, but leaves IsCalibrat at its default.
        /// </summary>
        private async void Button_Copy21_Click(object sender, RoutedEventArgs e)
        {
            var a = await Task<HxResult>.Run(() =>
              {
                  return GS_Machine.LoadTip(new LoadTipsMParamWH { Method = new Method(MethodAction.Instance) });
              });
            if (a != null)
            {
                HxLogService.mLogWrite(a);
                QueueTaskControl.Instance.StopEvent();
            }

            System.Windows.MessageBox.Show("执行实验结束");
        }

        /// <summary>
        /// Calls Choice with an empty ChoiceInfo; the null and non-null handling matches the tip
        /// handlers.
        /// </summary>
        private async void Button_Copy22_Click(object sender, RoutedEventArgs e)
        {
            var a = await Task<HxResult>.Run(() =>
              {
                  return GS_Machine.Choice(new ChoiceMParamWH
                  {
                      ChoiceInfo = "",
                      Method = new Method(MethodAction.Instance)
                  });
              });
            if (a != null)
            {
                HxLogService.mLogWrite(a);
                QueueTaskControl.Instance.StopEvent();
            }

            System.Windows.MessageBox.Show("执行实验结束");
        }


        /// <summary>
        /// Unloads tips. Both branches write the result to the log, but only a non-null result
        /// stops the queue.
        /// </summary>
        private async void Button_Copy19_Click(object sender, RoutedEventArgs e)
        {
            var csRvObj = await Task<HxResult>.Run(() =>
             {

                 return GS_Machine.UnloadTip(new UnloadTipsMParamWH { Method = new Method(MethodAction.Instance) });
             });

            if (csRvObj != null)
            {
                HxLogService.mLogWrite(csRvObj);
                QueueTaskControl.Instance.StopEvent();
            }
            else
            {
                HxLogService.mLogWrite(csRvObj);
            }

            System.Windows.MessageBox.Show("执行实验结束");

        }

        /// <summary>
        /// Runs the same distance measure as Button_Copy13_Click, but for NeedleF and with
        /// Targetsub 50 and TargetAdd 20. A non-null result is logged and no message is shown.
        /// </summary>
        private async void Button_Copy23_Click(object sender, RoutedEventArgs e)
        {
            BndNeedle bndNeedle = (BndNeedle)NeedleF;


            var a = await Task<HxResult>.Run(() =>
              {
                  return ((MethodAction)GetMachine()).DistanceMeasure(new UltrasonicMParam
                  {
                      NeedleName = bndNeedle.Target_Name,
                      Method = new Method(MethodAction.Instance),
                      Modname = "E",
                      Targetsub = 50,
                      TargetAdd = 20
                  });
              });

            if (a != null)
            {
                HxLogService.mLogWrite(a);
                return;
            }

            System.Windows.MessageBox.Show("执行实验结束");

        }
    }
}
