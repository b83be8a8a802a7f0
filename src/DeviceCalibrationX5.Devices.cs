using DriverClass;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// The X5 screen's calibration wizard (arm choice, points shown, moves), its gripper and tip
    /// position calibration (points, guide values, commands) and its coating run (deck, counts).
    /// </summary>
    public partial class DeviceCalibrationX5
    {
        #region Calibration wizard

        /// <summary>Lists the arms in the tip-arm combo box and selects the arm that takes tips.</summary>
        private void getChoice()
        {
            idTipArmComboBox.ItemsSource = DriverLib.Engine.MethodAction.Instance.ArmIds.ToList();
            idTipArmComboBox.SelectedIndex = CurrentConfig.AppSetting.Process.TipArmId - 1;
        }

        /// <summary>Shows the point of the current index and the list of points to calibrate.</summary>
        private void resetHomeCoord()
        {
            if (CurrentIndex >= 0 && CurrentIndex < listCalibrateCoord.Count)
                NowPos = listCalibrateCoord[CurrentIndex];
            ListCalibrationCoord.Clear();
            foreach (PositionCoord coord in listCalibrateCoord)
                ListCalibrationCoord.Add(coord);
        }

        /// <summary>Runs a machine command in the background and shows its alarm when it fails.</summary>
        private async Task Blockdo(Func<HxResult> command)
        {
            HxResult result = await Task.Run(command);
            if (result != null && result.Result != ResultType.Pass)
                ShowMsgBox(result.AlarmInfo);
        }

        /// <summary>Moves one gripper axis to the position.</summary>
        private bool hxMoveXYPos(HXAxis axis, float position)
        {
            return hxMoveAbsPos(axis, position);
        }

        /// <summary>Moves an arm's gripper X and Y axes to the recorded site of the region and hole.</summary>
        private bool hxMoveXYPos(HXAxis axisX, HXAxis axisY, string region, int hole, int armIndex)
        {
            RecordStatsSite site;
            lock (app_main.dataRWDal.recordsSites.Records)
                site = app_main.dataRWDal.recordsSites.Records.LastOrDefault(record => record.ArmId == armIndex + 1 && record.Region == region && record.Hole == hole);
            if (site != null && !(hxMoveAbsPos(axisX, site.IP_X) && hxMoveAbsPos(axisY, site.IP_Y)))
                return false;
            app_main.grippersComp.gripperXYComps[armIndex].RackCoord.CurrentRegionIndex = region;
            app_main.grippersComp.gripperXYComps[armIndex].RackCoord.CurrentHoleIndex = hole;
            return true;
        }

        private bool hxMoveAbsPos(HXAxis axis, float position)
        {
            return app_main.grippersComp.MoveTo(axis, position, 100, true);
        }

        #endregion

        #region Gripper and tip position calibration

        /// <summary>The gripper and tip points of the last calibration, by pass.</summary>
        private Dictionary<int, Point3D> CPointList = new Dictionary<int, Point3D>();
        private Dictionary<int, Point3D> CTransPointList = new Dictionary<int, Point3D>();

        /// <summary>The guide values written with the gripper (1, 2) and tip (3, 4) points.</summary>
        private float GuideM1;
        private float GuideM2;
        private float GuideM3;
        private float GuideM4;

        private int previousIndexTips;

        private HxResult GripTransport(GripTransportMParam param, bool isWait)
        {
            return MainWindow.motion_transport.GripTransportMove(param);
        }

        private HxResult LoadingTips(LoadTipsMParamWH param, bool isWait)
        {
            return DriverLib.Engine.MethodAction.Instance.LoadTip(param);
        }

        /// <summary>Guides the tip to the choice point.</summary>
        private HxResult GuidingDevice(ChoiceMParamWH point)
        {
            return DriverLib.Engine.MethodAction.Instance.Choice(point);
        }

        /// <summary>Brings the channel to the point the gripper turns about.</summary>
        private HxResult RotatePoint(ChoiceMParamWH point)
        {
            return DriverLib.Engine.MethodAction.Instance.Choice(point);
        }

        /// <summary>How the moves wait for the operator; no move of this screen reads it.</summary>
        private void FunIndexWait(WMStatusTypeEnum status)
        {
        }

        #endregion

        #region Tips and coating by the device

        /// <summary>The host's views and the deck configuration loaded from them.</summary>
        private readonly StatusMonitoringApp appv = new StatusMonitoringApp();
        private CsvasrsMgr TmsmgrInfo;

        /// <summary>The tips of a coating run and the channels that take them at once.</summary>
        private int TipNum = 8;
        private int ChannelNum = 8;
        /// <summary>The coating cycles run since the last stop.</summary>
        private int SensenCount;

        /// <summary>Whether the loaded deck configuration has its stations created.</summary>
        private bool isCreated => TmsmgrInfo != null && TmsmgrInfo.Sdfinfo.Any(station => station.IsCreated);

        /// <summary>The washing row whose first hole gives the coating's reference height.</summary>
        private Glo glo9 => TmsmgrInfo.GetGlo<WashingPositionGlo>()[9][0];

        /// <summary>Coats the tip: to X and Y, then down to the reference height.</summary>
        private bool SenCoating(float referenceZ, float z, float x, float y)
        {
            ChoiceMParamWH coating = new ChoiceMParamWH();
            coating.armId = 1;
            coating.xAxisVal = x;
            coating.yAxisVal = y;
            coating.zAxisVal = Math.Min(z, referenceZ);
            return DriverLib.Engine.MethodAction.Instance.Choice(coating).Result == ResultType.Pass;
        }

        #endregion
    }
}
