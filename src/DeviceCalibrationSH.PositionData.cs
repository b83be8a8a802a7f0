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

        private async void BtnLoadDefaultData_Click(object sender, RoutedEventArgs e)
        {
            // In simulate mode the components stay unset, which is why the stop handler checks for
            // null.
            if (MethodAction.Instance.IsSimulate)
            {
                return;
            }

            aoGpYJuEsY = McCardConfigs.Instance.axesComp;
            OqcpK8h2XZ = McCardConfigs.Instance.tipsComp;
            // Loading runs off the UI thread. Its result is discarded, and the log line is written
            // even when loading failed.
            await Task.Run(() => { LoadDefaultData();
                DriverLog.Log("SJ1：同轴相机首次标定(开始标定)");}
                );
           
        }


        private void CoaxialCameraStop_Click(object sender, RoutedEventArgs e) {
            bool judge = head.SelectedItem?.ToString() == AxesConfig.COAXIAL_CAMERA;
            if (!judge || aoGpYJuEsY == null || OqcpK8h2XZ == null) return;
            // The position is read before stopping, and its axis points decide which Z axes are
            // stopped.
            var axis = (AxisSet)aoGpYJuEsY.GetNowAxesPosition(1);
            aoGpYJuEsY.StopMove(new string[] { AxisType.AXIS_X.ToString(), AxisType.AXIS_Y.ToString() });
            OqcpK8h2XZ.StopMoveZ(axis.AxesPoints);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e) {
            // Exceptions are swallowed so that closing the view never fails on a stop error.
            try {
                if (aoGpYJuEsY != null)
                {
                    aoGpYJuEsY.StopAxesMove();
                }

            }
            catch (Exception) {
            }


        }
        #endregion
        #region 加载默认数据

        /// <summary>
        /// The point keys the teach routines write and read: Pos1 to Pos4 (teach, edit, calculate,
        /// which fills them on every plate, the display and set pitch).
        /// </summary>
        private static readonly string[] PlatePointKeys = { "Pos1", "Pos2", "Pos3", "Pos4" };

        /// <summary>
        /// A new entry for plate plateNo (from 1): Plated and ID are its list row, which the teach
        /// routines look up, and it holds zeroed points under every key they read.
        /// </summary>
        private static PositionCoord NewPlateCoord(int plateNo)
        {
            PositionCoord coord = new PositionCoord();
            coord.Index = plateNo;
            coord.Plated = plateNo - 1;
            coord.ID = plateNo - 1;
            coord.Name = "点位" + plateNo;
            coord.Remark = string.Empty;
            foreach (string key in PlatePointKeys)
                coord.Points.Add(key, new Point3D(0, 0, 0, 0));
            return coord;
        }

        /// <summary>
        /// 加载默认数据
        /// </summary>
        private bool LoadDefaultData()
        {

            try
            {
                bool isRoute = File.Exists(Cbep0awCY9);
                if (isRoute)
                {
                    var datas = File.ReadAllText(Cbep0awCY9);
                    positionCoords = JsonConvert.DeserializeObject<List<PositionCoord>>(datas) ?? new List<PositionCoord>();
                }

                // If the file is absent, the previously held list is used. A file whose content
                // deserializes to null gives an empty list.
                bool tpty = positionCoords.Count == 0;
                if (tpty)
                {
                    // One entry per plate of the list, so an empty list grows to PlateCount
                    // entries.
                    for (int i = 1; i <= MethodAction.Instance.PlateCount; i++)
                    {
                        positionCoords.Add(NewPlateCoord(i));
                    }

                    return SaveData();
                }

                // With 6 plates a full list holds 6 entries; a full list is kept as loaded.
                bool wmst = positionCoords.Count == MethodAction.Instance.PlateCount;
                if (wmst)
                {
                    return true;
                }

                for (int i = 1; i <= MethodAction.Instance.PlateCount; i++)
                {
                    // Entries are matched by their plate row (Plated), not Index. Existing ones
                    // are kept as loaded, and missing ones are appended at the end, so the list
                    // is not sorted by plate.
                    var lpca = positionCoords.FirstOrDefault(p => p.Plated == i - 1);
                    if (lpca != null) continue;

                    positionCoords.Add(NewPlateCoord(i));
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
                string data = JsonConvert.SerializeObject(positionCoords, Newtonsoft.Json.Formatting.Indented);
                // The whole file is rewritten. Any write error returns false instead of throwing.
                File.WriteAllText(Cbep0awCY9, data);
                return true;
            }
            catch (Exception ex) {
                return false;
            }


        }
        #endregion
    }
}
