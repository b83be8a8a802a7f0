using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationSH.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        #region LoadDefaultData

        private async void ynlUBEc1Jg(object sender, RoutedEventArgs e)
        {
            // In simulate mode the components stay unset, which is why the stop handler checks for
            // null.
            if (MethodAction.Instance.IsSimulate)
            {
                return;
            }

            axesDal = McCardConfigs.Instance.axesComp;
            tipsDal = McCardConfigs.Instance.tipsComp;
            // Loading runs off the UI thread. Its result is discarded, and the log line is written
            // even when loading failed.
            await Task.Run(() => { LoadDefaultData();
                DriverLog.Log("SJ1：同轴相机首次标定(开始标定)");}
                );
           
        }


        private void wq2UO4ee9f(object sender, RoutedEventArgs e) {
            bool judge = head.SelectedItem?.ToString() == AxesConfig.COAXIAL_CAMERA;
            if (!judge) return;
            // The position is read before stopping, and its axis points decide which Z axes are
            // stopped.
            var axis = (AxisSet)axesDal.GetNowAxesPosition(1);
            axesDal.StopMove(new string[] { AxisType.AXIS_X.ToString(), AxisType.AXIS_Y.ToString() });
            tipsDal.StopMoveZ(axis.AxesPoints);
        }

        private void jjFUbKuWQb(object sender, RoutedEventArgs e) {
            // Exceptions are swallowed so that closing the view never fails on a stop error.
            try {
                if (axesDal != null)
                {
                    axesDal.StopAxesMove();
                }

            }
            catch (Exception) {
            }


        }
        #endregion
        #region 加载默认数据

        /// <summary>
        /// 加载默认数据
        /// </summary>
        private bool LoadDefaultData()
        {

            try
            {
                bool isRoute = File.Exists(connNo);
                if (isRoute)
                {
                    var datas = File.ReadAllText(connNo);
                    coordList = JsonConvert.DeserializeObject<List<PositionCoord>>(datas);
                }

                // If the file is absent, the previously held list is used. A file whose content
                // deserializes to null makes Count throw, and the catch returns false without
                // saving.
                bool tpty = coordList.Count == 0;
                if (tpty)
                {
                    // Each new point gets zeroed X, Y, Z and R entries, one per axis and index, so
                    // an empty list grows to AxisCount × PointCount entries.
                    for (int x = 1; x <= MethodAction.Instance.AxisCount; x++)
                    {
                        for (int i = 1; i <= MethodAction.Instance.PointCount; i++)
                        {
                            string name = "点位" + i;
                            PositionCoord lpkj = new PositionCoord();
                            lpkj.Index = i;
                            lpkj.Axis = x;
                            lpkj.Name = name;
                            lpkj.Remark = string.Empty;
                            lpkj.Points.Add(AxisType.AXIS_X.ToString(), new Point3D(0, 0, 0, 0));
                            lpkj.Points.Add(AxisType.AXIS_Y.ToString(), new Point3D(0, 0, 0, 0));
                            lpkj.Points.Add(AxisType.AXIS_Z.ToString(), new Point3D(0, 0, 0, 0));
                            lpkj.Points.Add(AxisType.AXIS_R.ToString(), new Point3D(0, 0, 0, 0));
                            coordList.Add(lpkj);
                        }
                    }

                    return SaveData();
                }

                // With 2 axes and 10 points a full list holds 20 entries; a full list is kept as
                // loaded.
                bool wmst = coordList.Count == MethodAction.Instance.AxisCount * MethodAction.Instance.PointCount;
                if (wmst)
                {
                    return true;
                }

                for (int x = 1; x <= MethodAction.Instance.AxisCount; x++)
                {
                    for (int i = 1; i <= MethodAction.Instance.PointCount; i++)
                    {
                        string name = "点位" + i;
                        // Entries are matched by Axis and Name, not Index. Existing ones are kept
                        // as loaded, and missing ones are appended at the end, so the list is not
                        // sorted by axis or index.
                        var lpca = coordList.FirstOrDefault(p => p.Axis == x && p.Name == name);
                        if (lpca != null) continue;

                        PositionCoord etgp = new PositionCoord();
                        etgp.Index = i;
                        etgp.Axis = x;
                        etgp.Name = name;
                        etgp.Remark = string.Empty;
                        etgp.Points.Add(AxisType.AXIS_X.ToString(), new Point3D(0, 0, 0, 0));
                        etgp.Points.Add(AxisType.AXIS_Y.ToString(), new Point3D(0, 0, 0, 0));
                        etgp.Points.Add(AxisType.AXIS_Z.ToString(), new Point3D(0, 0, 0, 0));
                        etgp.Points.Add(AxisType.AXIS_R.ToString(), new Point3D(0, 0, 0, 0));
                        coordList.Add(etgp);
                    }
                }

                return SaveData();

            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region 保存
        private bool SaveData() {

            try {
                string data = JsonConvert.SerializeObject(coordList, Newtonsoft.Json.Formatting.Indented);
                // The whole file is rewritten. Any write error returns false instead of throwing.
                File.WriteAllText(connNo, data);
                return true;
            }
            catch (Exception ex) {
                return false;
            }


        }
        #endregion
    }
}
