/*
 * Drives one arm (id 21) through two fixed calibration routines from button clicks, using the arm
 * singleton's async motion calls. The first handler moves a gripper transport and then high-speed
 * loads tips on channels 1 and 2. The second moves to a tube position, unloads tips, moves over a
 * mix point and then repeats an aspirate step while adding air and plunger offsets. Each arm call
 * is started on a task, unwrapped and awaited, so every step finishes before the next begins.
 */
using ArmDriverControler;
using DriverLib.Engine;
using DriverLibrary;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationLite : UserControl
    {
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            // Unwrap turns the nested task into one that completes when the arm move does, so
            // awaiting it waits for the motion and not just for the start of the lambda.
            var task = Task.Factory.StartNew(async () =>
            {
                var mParam = new GripTransportMParam()
                {
                    gripSpeed = 20000,
                    gripState = (float)3.5,
                    xAxisVal = (float)78.5993,
                    yAxisVal = (float)43.9251,
                    zAxisVal = 287,
                    basezAxisVal = 387,
                    angleVal = 0,
                    squeezeVal = 50,
                    spreadVal = 1,
                };
                await ArmObject.GetInstance().StartMoveGriptTransportAsync(mParam);
                return true;
            }).Unwrap();
            await task;
            // The lambda returns true only after the arm call completes; if that call throws, the
            // await above rethrows and this check is never reached.
            if(!task.Result) 
                return;
            var loadParam = loadTipsMParamWH;
            // The array initializer reads loadTipsMParamWH.zAxisVal[0] before the new array is
            // stored, so the original value is used; 0.0133 × 37 = 0.4921 is subtracted from it
            // for the second channel.
            loadParam.zAxisVal = new float[] { 72.6f, loadTipsMParamWH.zAxisVal[0] - 0.0133f * 37 };
            loadParam.channelId = new int[] { 1, 2 };
            loadParam.loadModel = 1;
            loadParam.armId = 21;
            task = Task.Factory.StartNew(async () =>
            {
                await ArmObject.GetInstance().StartHighSpeedLoadTipsAsync(loadParam);
                return true;
            }).Unwrap();
            await task;
            return;
        }
        /// <summary>
        /// Unload positions keyed by index; both channels share the one Z value of the chosen
        /// entry.
        /// </summary>
        private Dictionary<int, Point3D> unloadTipsPointDic = new Dictionary<int, Point3D>() {
            { 1, new Point3D(){X=149.0559f, Y=21.1199f, Z=235.5f } },
            { 2, new Point3D(){X=116.7955f, Y=21.1199f, Z=235.5f } },
        };
        /// <summary>
        /// Only X and Y are set here, so callers supply their own Z, as Button_Click_1 does with
        /// 200.
        /// </summary>
        private Dictionary<int, Point3D> mixPointDic = new Dictionary<int, Point3D>() {
            { 1, new Point3D(){X=38.5959f, Y=51.5349f } },
            { 2, new Point3D(){X=38.5959f, Y=78.5993f } },
        };

        /// <summary>
        /// Step increments added cumulatively to the before-air value and to plunger slot 2, one
        /// entry per aspirate pass.
        /// </summary>
        private int[] aspiratebefominmase = new int[] { 20, 10, 15, 20, 10, 15 };
        /// <summary>
        /// Step increments added cumulatively to the after-air value; it must be at least as long
        /// as aspiratebefominmase, because the loop indexes both arrays by its length.
        /// </summary>
        private int[] aspirateafterminmase = new int[] { 0, 0, 5, 5, 5, 5 };
        /// <summary>
        /// Holds the index of the aspirate pass that is running or was last reached.
        /// </summary>
        private int loopcount = 0;
        /// <summary>
        /// Moves to tube 2, unloads tips, moves over mix point 1 and then runs the aspirate sweep,
        /// stopping early if any step reports false.
        /// </summary>
        private async void Button_Click_1(object sender, RoutedEventArgs e)
        {
            var task = Task.Factory.StartNew(async () =>
            {
                var mparam = new ChoiceMParamWH()
                {
                    armId = 21,
                    basezAxisVal = 387,
                    xAxisVal = tube96pipetepointdic[2].X,
                    yAxisVal = tube96pipetepointdic[2].Y,
                    zAxisVal = tube96pipetepointdic[2].Z
                };
                await ArmObject.GetInstance().StartMoveWellhAsync(mparam);
                return true;
            }).Unwrap();
            await task;
            if (!task.Result)
                return;
            task = Task.Factory.StartNew(async () =>
            {
                var mparam = new UnloadTipsMParamWH()
                {
                    armId = 21,
                    basezAxisVal = 387,
                    channelCount = 2,
                    channelId = new int[] { 1, 2 },
                    xAxisVal = unloadTipsPointDic[1].X,
                    yAxisVal = unloadTipsPointDic[1].Y,
                    zAxisVal = new float[] { unloadTipsPointDic[1].Z, unloadTipsPointDic[1].Z },
                };
                await ArmObject.GetInstance().StartUnloadTipsAsync(mparam);
                return true;
            }).Unwrap();
            await task;
            if (!task.Result)
                return;
            task = Task.Factory.StartNew(async () =>
            {
                var mparam = new ChoiceMParamWH()
                {
                    armId = 21,
                    basezAxisVal = 387,
                    xAxisVal = mixPointDic[1].X,
                    yAxisVal = mixPointDic[1].Y,
                    zAxisVal = 200
                };
                await ArmObject.GetInstance().StartMoveWellhAsync(mparam);
                return true;
            }).Unwrap();
            await task;
            if (!task.Result)
                return;
            var aspiratemParam = new AspirateMParamWH()
            {
                armId = 21,
                basezAxisVal = 387,
                channelCount = 2,
                channelId = new int[] { 1, 2 },
                xAxisVal = mixPointDic[1].X,
                yAxisVal = mixPointDic[1].Y,
                zAxisVal = new float[] { 216.3744f, 85, 216.573897f, 85 },
                aspirateAcceleration = 5000,
                aspirateDeceleration = 5000,
                aspirateSpeed = 600,
                isBeforeAir = false,
                beforeAirpAxisVal = 0,
                beforeAirDelay = 0,
                isAfterAir = false,
                afterAirpAxisVal = 0,
                afterAirDelay = 0,
                isSurvey = false,
                aspirateEnterSpeed = 0,
                aspirateOutSpeed = 0,
                isMix = true,
                mixCount = 4,
                mixvolume = (float)0.5,
                mixzAxisVal = 100,
                pAxisVal = new float[] { 0, 0, 0 },
                isIncLiquidBefore = false,
                IncLiquidBeforepAxisVal = 5000,
                isIncLiquidAfter = false,
                IncLiquidAfterpAxisVal = 5000,
                aspirateDelay = 0,
                isKnockWall = false,
          
            };
            // Totals grow each pass: before-air and pAxisVal[2] go 20, 30, 45, 65, 75, 90 while
            // after-air goes 0, 0, 5, 10, 15, 20, so with these arrays the 1000 limit is not
            // reached and all six passes run.
            for (var i = 0; i < aspirateafterminmase.Length; i++)
            {
                loopcount = i;
                aspiratemParam.afterAirpAxisVal += aspirateafterminmase[i];
                aspiratemParam.beforeAirpAxisVal += aspiratebefominmase[i];
                aspiratemParam.pAxisVal[2] += aspiratebefominmase[i];
                if (aspiratemParam.pAxisVal[2] > 1000)
                    break;
                // The same aspiratemParam object is captured and changed each pass, which works
                // only because each call is awaited before the next change.
                task = Task.Factory.StartNew(async () =>
                {
                    await ArmObject.GetInstance().StartAspirateAsync(aspiratemParam);
                    return true;
                }).Unwrap();
                await task;
                if (!task.Result)
                    return;
                // Waits five seconds between aspirate passes.
                await Task.Delay(5000);
            }
        }
    }
}
