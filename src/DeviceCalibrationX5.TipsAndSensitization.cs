/*
 * Runs calibration commands on a device from button handlers: tip loading and unloading, a
 * multi-group tip coating run, a single-position coating, and loading a station configuration.
 * Each device command first checks that the device reports Idle, then sends blocking Device calls
 * through Task.Factory.StartNew and awaits them, so the UI thread stays free while the hardware
 * works. Load sets TmsmgrInfo on a worker thread and then calls registerRes on the dispatcher,
 * which ties rack canvases from three views to resource entries and property-change handlers. Both
 * coating handlers read wash and plate positions from TmsmgrInfo, so they need that load and
 * isCreated to have happened first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX5 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Sends a fixed unload command for arm 0 with a base Z of 6. Because channelCount is 0,
        /// zAxisVal is created as an empty array and channelId holds only channel 0.
        /// </summary>
        private async void UnloadTips_Click(object sender, RoutedEventArgs e)
        {
            // The state is read once here. The command is refused unless it is exactly Idle.
            if (Device.GetUState() != RUN_STATE.Idle)
            {
                MessageBox.Show("设备正在运行中，请稍后重试");
                return;
            }
            UnloadTipsMParamWH unloadTipsM = new UnloadTipsMParamWH();
            unloadTipsM.armId = 0;
            unloadTipsM.channelCount = 0;
            unloadTipsM.channelId = new int[] { 0 };
            unloadTipsM.xAxisVal = 0;
            unloadTipsM.yAxisVal = 0;
            unloadTipsM.zAxisVal = new float[unloadTipsM.channelCount];
            unloadTipsM.basezAxisVal = 6;
            // The blocking driver call runs on a thread-pool thread. After the await, execution
            // resumes on the UI thread.
            await Task.Factory.StartNew(() =>
            {
                Device.UnloadTips(unloadTipsM);
            });
        }

        /// <summary>
        /// Mirrors UnloadTips_Click with a base Z of 5 and loadModel 0, again with an empty
        /// zAxisVal array.
        /// </summary>
        private async void LoadTips_Click(object sender, RoutedEventArgs e)
        {
            if (Device.GetUState() != RUN_STATE.Idle)
            {
                MessageBox.Show("设备正在运行中，请稍后重试");
                return;
            }
            LoadTipsMParamWH loadTipsMParam = new LoadTipsMParamWH();
            loadTipsMParam.armId = 0;
            loadTipsMParam.channelCount = 0;
            loadTipsMParam.channelId = new int[] { 0 };
            loadTipsMParam.xAxisVal = 0;
            loadTipsMParam.yAxisVal = 0;
            loadTipsMParam.zAxisVal = new float[loadTipsMParam.channelCount];
            loadTipsMParam.basezAxisVal = 5;
            loadTipsMParam.loadModel = 0;
            await Task.Factory.StartNew(() =>
            {
                Device.LoadTips(loadTipsMParam);
            });
        }

        /// <summary>
        /// Builds wash positions and tip positions from TmsmgrInfo and splits the tips into groups
        /// of up to ChannelNum. For each group it may grip and wash, then runs TrayCoating and
        /// SenCoating, and after the last group it moves the gripper back.
        /// </summary>
        private async void Sensitization_Click(object sender, RoutedEventArgs e)
        {
            // Both flags come from loading racks and the wash board. Without them there are no
            // positions to read.
            if (isCreated == false || TmsmgrInfo == null)
            {
                MessageBox.Show("架号和孔位资源未加载,请先点击加载架子和清洗板！");
                return;
            }
            if (Device.GetUState() != RUN_STATE.Idle)
            {
                MessageBox.Show("设备正在运行中，请稍后重试");
                return;
            }
            Dictionary<int, Point3D> listWashBoarPos = new Dictionary<int, Point3D>(); 
            var washglos = TmsmgrInfo.GetGlo<WashingPositionGlo>();
            // Because this is 0, every Y value below is stored unchanged.
            int y_offsetDis = 0;
            byte WashnumOfCol = 0;
            if (washglos != null)
            {
                foreach (var glo in washglos)
                {
                    if (null == glo)
                    {
                        continue;
                    }

                    var posManager = glo.GetActualPositionManager();

                    // Map indexes run from 1 to count inclusive, and null positions are skipped.
                    int count = posManager.GetMapSize();
                    for (int i = 1; i <= count; i++)
                    {
                        var pos = posManager.GetActualPosMao(i);
                        if (pos == null)
                            continue;
                        // After the loops this holds RowCount of the last wash glo that had a
                        // non-null position.
                        WashnumOfCol = glo.RowCount;
                        // Keys are the 1-based map indexes, so only the first wash glo mapping an
                        // index is kept.
                        if (!listWashBoarPos.ContainsKey(i))
                            listWashBoarPos.Add(i, new Point3D(pos.X, pos.Y - y_offsetDis, pos.Z));
                    }
                }
            }
            var tipNumOffset = 0;
            var WashnumOffset = 0;
            // Skip(0) then Take(WashnumOfCol) keeps the first WashnumOfCol entries in insertion
            // order. For example, RowCount 8 with 12 entries keeps keys 1 to 8. slicedPart[1]
            // below needs key 1 to be among them.
            var slicedPart = listWashBoarPos.Skip(WashnumOffset).Take(WashnumOfCol).ToDictionary(p => p.Key, p=>p.Value); 
            // The grip target is wash position 1, with gripState 1, speed 30 and return height
            // 4.75.
            GripTransportMParam gripParam = new GripTransportMParam();
            gripParam.gripState = 1;
            gripParam.xAxisVal = (float)slicedPart[1].X;
            gripParam.yAxisVal = (float)slicedPart[1].Y;
            gripParam.zAxisVal = (float)slicedPart[1].Z;
            gripParam.basezAxisVal = 4.75f;//Z方向回零高度
            gripParam.angleVal = 0;
            gripParam.squeezeVal = 0;
            gripParam.spreadVal = 0;
            gripParam.gripSpeed = 30;
            List<Instrorunteri> inoperationit = new List<Instrorunteri>();
            // Tip positions come from the first entry of GlPostionInfoAll, at map indexes 1 to
            // TipNum.
            var posManag = TmsmgrInfo.GlPostionInfoAll[0].GetActualPositionManager();
            for (int i = 0; i < TipNum; i++)
            {
                var pos = posManag.GetActualPosMao(1+i);
                if (pos == null)
                {
                    continue;
                }
                // Counts only the non-null positions, so after a skipped index it lags behind i +
                // 1.
                tipNumOffset++;
                Instrorunteri instrorunteri = new Instrorunteri();
                // (1+i)/ChannelNum is integer division done before the cast. With ChannelNum 8 and
                // no skips, i=0 gives |1-1| = 0, and i=9 gives |10-max(1,1)| = 9.
                instrorunteri.Operational = Math.Abs((double)tipNumOffset - Math.Max(1, (double)((1 + i) / ChannelNum)));
                instrorunteri.Xpos = (float)pos.X;
                instrorunteri.Ypos = (float)pos.Y - y_offsetDis;
                instrorunteri.Zpos = (float)pos.Z;
                inoperationit.Add(instrorunteri);
            }
            // The second OrderBy re-sorts the whole sequence by Ypos. Because LINQ sorting is
            // stable, entries with equal Ypos keep their Operational order.
            var inoperationitList = inoperationit.OrderBy(x => x.Operational).OrderBy(y => y.Ypos).ToList();
            var inoperationitPostion = inoperationitList.ToList();
            byte TipNumOfCol = (byte)inoperationitPostion[0].armId;
            List<List<Instrorunteri>> test = new List<List<Instrorunteri>>();
            // This is the ceiling of TipNum/ChannelNum. For example, TipNum 20 and ChannelNum 8
            // give 19/8+1 = 3 groups.
            int index = (int)((TipNum - 1) / ChannelNum) + 1;

            // The condition re-reads index on every pass, so lowering index inside the loop ends
            // the grouping early.
            for (int i = 0; i < index; i++)
            {
                // Take returns fewer than ChannelNum items on the last partial group. RemoveRange
                // below removes only the items taken.
                var numb = inoperationitPostion.Take(ChannelNum).ToList();
                // channelstar is taken before the re-sort, so taskgroup holds each armId relative
                // to the group's original first item, plus 1.
                var channelstar = numb[0].armId;
                numb = numb.OrderBy(x => x.armId).ToList();
                var taskgroup = numb.Select(t => t.armId - channelstar + 1).ToList();
                if (taskgroup.Count != 0){
                    foreach (var task in taskgroup)
                        {
                            // Checks whether each value equals its 1-based place. For example,
                            // armIds 3,4,5 with channelstar 3 give 1,2,3 and pass. At the first
                            // mismatch, one group is dropped from the total and the check stops.
                            if (taskgroup[task-1] != task){
                                index -= 1;
                                break;
                            }
                        }
                    }
                test.Add(numb);
                // Removes exactly the items just taken, so the next Take starts at the next group.
                inoperationitPostion.RemoveRange(0, numb.Count);
            }
            // Each group runs strictly one after another on the UI thread, since each group awaits
            // its coating before the next starts.
            for (var i = 0; i < test.Count; i++)
            {
                // Re-checked before each group, so any non-Idle state ends the remaining groups.
                if (Device.GetUState() != RUN_STATE.Idle)
                {
                    MessageBox.Show("设备运行中，停止滑环任务");
                    break;
                }
                // SensenCount is a field that keeps its value across clicks and is tested before
                // it is incremented. Starting from 0, groups run at counts 0 to 5, and the seventh
                // group stops the run and resets the count.
                if (SensenCount > 5){
                    MessageBox.Show("已完成5次滑环");
                    SensenCount = 0;
                    break;
                }
                var item = test[i];
                // The battery reading is parsed to double and forwarded as text with SetBatteryCpu
                // and the value 5.
                var battery = System.Convert.ToDouble(Device.GetBattery());
                Device.SendMessage(SystemTask.SetBatteryCpu, 5, battery.ToString());
                SensenCount++;
                // Grip and wash happen only for group indexes below RowCount of the first wash
                // glo.
                if (i < washglos[0].RowCount ){
                    gripParam.gripState = 1;
                    GripAction gripAction = new GripAction();
                    int result = gripAction.gripTransport(gripParam);
                    // Any nonzero grip result counts as success and triggers a wash with speed 10,
                    // span 4250, times 10 and freqTIme 120.
                    if (Convert.ToBoolean(result))
                    {
                        Device.WashingBoard(new WashingBoardParamWH() { speed = 10, span = 4250, times = 10, freqTIme = 120});
                    }
                }

                List<Task<bool>> tasks = new List<Task<bool>>();
                // The byte copies are captured by the lambda below.
                var a = (byte)TipNumOfCol;
                var b = (byte)ChannelNum;
               
                tasks.Add(Task.Factory.StartNew(() =>
                {
                    ChoiceMParamWH choiceMParamWH = new ChoiceMParamWH();
                    // The IDs are offset from the group's first armId. For example, armId 5 with a
                    // = 8 and b = 8 gives armId 5 and channelId 5.
                    choiceMParamWH.armId = Convert.ToInt32(item[0].armId) + a - 8;
                    choiceMParamWH.channelId = Convert.ToInt32(item[0].armId + b - 8);
                    choiceMParamWH.xAxisVal = item[0].Xpos;
                    choiceMParamWH.yAxisVal = item[0].Ypos;
                    choiceMParamWH.zAxisVal = item[0].Zpos;
                    choiceMParamWH.basezAxisVal = 9.95f;//Z方向回零高度
                    return Device.TrayCoating(choiceMParamWH);
                }));

                // There is only one task, so awaiting WhenAll resumes once TrayCoating
                // returns. Its bool result is discarded.
                var S0 = System.Threading.Tasks.Task.WhenAll(tasks);
                await S0;
                //进行滑环
                Device.UpdateSensiFailNum(0);
                // The reference Z comes from map index 1 of the wash glo at index 9, and the
                // coordinates come from the group's first tip. The bool result is not read, and
                // this call sits between the two counter updates.
                bool result1 = SenCoating((float)washglos[9][0].GetActualPositionManager().GetActualPosMao(1).Z,
                    item[0].Zpos, item[0].Xpos, item[0].Ypos);
                Device.UpdateSensiSucceedNum(0);
                //复位滑环背
                if (i == test.Count-1)
                {
                    // After the last group only, the gripper goes to wash position 1 at Z 2.5. The
                    // success counter is set to 1 only if that grip reports nonzero.
                    var gripParam2 = new GripTransportMParam();
                    gripParam2.gripState = 1;
                    gripParam2.xAxisVal = (float)slicedPart[1].X;
                    gripParam2.yAxisVal = (float)slicedPart[1].Y;
                    gripParam2.zAxisVal = (float)2.5f;
                    gripParam2.basezAxisVal = 4.75f;
                    gripParam2.angleVal = 0;
                    gripParam2.squeezeVal = 0;
                    gripParam2.spreadVal = 0;
                    gripParam2.gripSpeed = 30;
                    GripAction gripAction = new GripAction();
                    int result2 = gripAction.gripTransport(gripParam2);
                                    // The printed value is always the constant 1, and only i
                                    // varies.
                                    Debug.WriteLine("索引i=" + i + "值=" + 1);
                    if (Convert.ToBoolean(result2))
                    {
                        Device.UpdateSensiSucceedNum(1);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the named view. If the view has a resource group, it builds the
        /// status-monitoring info off the UI thread and stores it in TmsmgrInfo for the coating
        /// handlers.
        /// </summary>
        public async void Load(string LoadName)
        {
            BaseMainView vw = appv.tostatusMonitoring(LoadName);
            if (vw.ResGroup == null)
            {
                MessageBox.Show("请选择加载的文件");
                return;
            }

            // This body runs off the UI thread. MessageBox calls work there, and registerRes
            // touches WPF elements so it runs on the dispatcher.
            await Task.Factory.StartNew(() =>
            {
                // The handler is added on every call and its body is empty.
                vw.TmsmgrInfo.LoadAllStationAction += TmsmgrInfo_LoadAllStationAction;
                // A null result means no configuration was chosen, and TmsmgrInfo is left as it
                // was.
                var tmsmgrInfo = this.appv.createStatusMonitoring(vw.TmsmgrInfo);
                if (tmsmgrInfo == null)
                {
                    MessageBox.Show("没有选择配置文件");
                    return;
                }
                else
                {
                    this.TmsmgrInfo = tmsmgrInfo;
                    // Invoke blocks this worker until registerRes finishes on the UI thread, so
                    // the Sdfinfo copy below runs after the UI resources are registered.
                    Dispatcher.Invoke(new Action(registerRes));
                    foreach (var sfinfo in tmsmgrInfo.Sdfinfo)
                    {
                        // Copies IsCreated and PhysicalNum back into the view's entries that have
                        // a matching id.
                        var vinfo = (vw.TmsmgrInfo as CsvasrsMgr).Sdfinfo.FirstOrDefault(it => it.id == sfinfo.id);
                        if (vinfo != null)
                        {
                            vinfo.IsCreated = sfinfo.IsCreated;
                            vinfo.PhysicalNum = sfinfo.PhysicalNum;
                        }
                    }
                    appv.markTip = tmsmgrInfo.isMark;
                }


            });
        }

        private void TmsmgrInfo_LoadAllStationAction(object sender, SetActionEventArgs e)
        {
        }
        /// <summary>
        /// For each created station, finds the elements named with the group name plus "_rack" in
        /// the calibration, cpoint and cpointControl views. It adds Rack and "0" resources and
        /// wires their property events to one shared cptb900RacksDisplay.
        /// </summary>
        private void registerRes()
        {
            string[] pathAr = new string[] { "canvas_main", "Rack" };
            BaseMainView vw = appv.tostatusMonitoring("cpointCalibration");
            BaseMainView vw0 = appv.tostatusMonitoring("cpoint");
            BaseMainView vw2 = appv.tostatusMonitoring("cpointControl");
            try
            {
                cptb900RacksDisplay cptb900RacksDisplay = new cptb900RacksDisplay();
                foreach (var sf in this.TmsmgrInfo.Sdfinfo)
                {
                    if (!this.TmsmgrInfo.IsCreated(sf.id))
                    {
                        continue;
                    }

                    // Looking up ResGroup[sf.id] in any of the three views assumes each of them
                    // has an entry for this id. Failures fall to the catch below.
                    var UIElement = VisualTreeUtility.FindName(vw.view, vw.ResGroup[sf.id].name + "_rack");
                    var UIElement0 = VisualTreeUtility.FindName(vw0.view, vw0.ResGroup[sf.id].name + "_rack");
                    var UIElement2 = VisualTreeUtility.FindName(vw2.view, vw2.ResGroup[sf.id].name + "_rack");
                    this.TmsmgrInfo.Sdfinfo.First(it => it.id == sf.id).ResGroup.Add(new BaseMainView.Res("canvas_main", "Rack", UIElement, this.TmsmgrInfo.Sdfinfo.First(it => it.id == sf.id)));
                    // First returns the earliest entry named Rack, so if registration repeats, the
                    // earlier entry is the one that gets wired.
                    var res1 = this.TmsmgrInfo.Sdfinfo.First(it => it.id == sf.id).ResGroup.First(it => it.name == "Rack");
                    // On the first offmove change, the new value is passed to MoveProtpery and
                    // then MoveProtpery is subscribed directly. The second callback saves through
                    // BackSave.
                    res1.AddPropertyChangedEvent("offmove", (prev, post) =>
                    {
                        cptb900RacksDisplay.MoveProtpery((int)post);
                        res1.SubPropertyChangedEvent("offmove", cptb900RacksDisplay.MoveProtpery);
                    }, s =>
                    {
                        cptb900RacksDisplay.BackSave();
                    });

                    this.TmsmgrInfo.Sdfinfo.First(it => it.id == sf.id).ResGroup.Add(new BaseMainView.Res("tip_rack", "0", UIElement0, this.TmsmgrInfo.Sdfinfo.First(it => it.id == sf.id)));
                    var res2 = this.TmsmgrInfo.Sdfinfo.First(it => it.id == sf.id).ResGroup.First(it => it.name == "0");
                    res2.AddPropertyChangedEvent("tipselec", (prev, post) =>
                    {
                        cptb900RacksDisplay.BackTipSelect((int)post);
                        res2.SubPropertyChangedEvent("tipselec", cptb900RacksDisplay.BackTipSelect);
                    }, s =>
                    {
                        cptb900RacksDisplay.BackSave();
                    });
                    // The child count of the cpointControl canvas bounds the search for ellipses
                    // named _rack_t1 to _rack_tN. Each ellipse is stored at the zero-based slot
                    // i-1.
                    var count = (UIElement2 as Canvas).Children.Count;
                    cptb900RacksDisplay._Rack = UIElement2;
                    for (int i = 1; i <= count; i++)
                    {
                        var UIElement3 = VisualTreeUtility.FindName(vw2.view, vw2.ResGroup[sf.id].name + "_rack_t" + i);
                        if (UIElement3 != null)
                        {
                            cptb900RacksDisplay.AddCpointPosition(i - 1, UIElement3 as Ellipse);
                        }
                    }
                }
                // Queued for later display: it selects tip 1, shows the property grid for
                // tip_rack_1/Rack, saves, and switches to tab 0. pathAr is captured, so the
                // reassignment inside happens only when this runs.
                appv._regiestResShowNotForm += () =>
                {

                    pathAr = new string[] { "tip_rack_1", "Rack" };
                    cptb900RacksDisplay.BackTipSelect(1);
                    appv.showPropertyView(appv.getPropertyGridView(this.TmsmgrInfo, pathAr));
                    cptb900RacksDisplay.BackSave();
                    appv.mainView.tabCtrl_remind.SelectedIndex = 0;

                };
                // This runs before the lambda, so it still uses canvas_main/Rack.
                appv.resShow(pathAr);
            }
            catch
            {
                // Any exception in the registration above shows this single message, which says
                // the workstation is not in the file.
                MessageBox.Show("文件中不存在该工作站");
            }

        }

        /// <summary>
        /// Runs one coating at a fixed spot, map index 16 of the first plate glo, using arm 1 and
        /// channel 0.
        /// </summary>
        private async void Sensitization_P_Click(object sender, RoutedEventArgs e)
        {

            //滑环初始化
            if (isCreated == false || TmsmgrInfo == null)
            {
                MessageBox.Show("架号和孔位资源未加载,请先点击加载架子和清洗板！");
                return;
            }
            if (Device.GetUState() != RUN_STATE.Idle)
            {
                MessageBox.Show("设备正在运行中，请稍后重试");
                return;
            }
            var plateglos = TmsmgrInfo.GetGlo<PlateGlo>();
            var r = plateglos[0];
            var p3 = r.GetActualPositionManager().GetActualPosMao(16);
            // Z adds half of ThickZ scaled by 0.1. For example, ThickZ 20 adds 1.0, while X and Y
            // add the plate's offsets.
            float Z = (float)(p3.Z + r.ThickZ/2*0.1);
            float Y = (float)(p3.Y + r.OffsetY);
            float X = (float)(p3.X + r.OffsetX);

            List<Task<bool>> tasks = new List<Task<bool>>();
            var a = 1;
            var b = 0;
            tasks.Add(Task.Factory.StartNew(() =>
            {
                ChoiceMParamWH choiceMParamWH = new ChoiceMParamWH();
                choiceMParamWH.armId = a;
                choiceMParamWH.channelId = b;
                choiceMParamWH.xAxisVal = X;
                choiceMParamWH.yAxisVal = Y;
                choiceMParamWH.zAxisVal = Z;
                choiceMParamWH.basezAxisVal = 9.95f;//Z方向回零高度
                return Device.TrayCoating(choiceMParamWH);
            }));

            var S0 = System.Threading.Tasks.Task.WhenAll(tasks);
            await S0;
            // The reference Z comes from map index 1 of glo9. The result is stored but never read.
            bool result2 = SenCoating((float)glo9.GetActualPositionManager().GetActualPosMao(1).Z, Z, X, Y);

        }

    }
}
