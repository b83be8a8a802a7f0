/*
 * Moves an arm to a product's rack position for height or slope calibration, and keeps the head,
 * channel and arm selectors in step. HightOrSlopeCalibration finds the coordinate entry for the
 * product and the selected channel in listPositionCoord. It computes Z from the arm's touch-plate
 * value minus a tip box height, then issues one or two moves through MethodAction.Instance. The
 * channel it matches against comes from head_SelectionChanged, and a change of arm can change the
 * head, so these selections decide which coordinates are used. The method returns true only when
 * it issued at least one move and every move it issued returned true.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using DriverTest.UIView.Common;


namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// If the product has calibration info whose Positions array is empty, no move is made and
        /// the method returns false.
        /// </summary>
        bool HightOrSlopeCalibration(int productIndex)
        {
            bool result = false;

            // Arm selector indices 0, 1 and 2 move with PlateMove, and any higher index moves with
            // PlateMoveChannel. The same index also picks the entries in TipsTouchPlatePos and
            // ArmIds.
            if (idArmComboBox.SelectedIndex < 3)
            {
                //枪头塔标定
                string systemResourceId = "TubeRack" + productIndex;

                // Single throws unless exactly one entry matches. Each TipsLoadPos must be "a,b"
                // with both parts parseable as bytes, or Byte.Parse throws. The second part is
                // compared with selectedChannel, which head_SelectionChanged sets to the selected
                // channel number.
                var pos = listPositionCoord.Single(q =>
                {
                    // For TipsLoadPos "3,1" and productIndex 3 this part matches, and the next
                    // check then needs selectedChannel to be 1.
                    bool match = Byte.Parse(q.TipsLoadPos.Split(',')[0]) == productIndex;

                    match = match && Byte.Parse(q.TipsLoadPos.Split(',')[1]) == selectedChannel;

                    return match;
                });

                // With calibration info, the targets come from plateInfo.Positions rather than
                // productIndex. Each position uses the offset pair at the same index in
                // plateInfo.Offsets, so Offsets needs an entry for every position that is moved
                // to.
                if (DriverLib.Engine.MethodAction.Instance.PlateCalibrationInfo.ContainsKey(productIndex))
                {
                    DriverLib.Engine.PlateInfo plateInfo = DriverLib.Engine.MethodAction.Instance.PlateCalibrationInfo[productIndex];

                    if (plateInfo.Positions.Length != 0)
                    {
                        int position = plateInfo.Positions[0];
                        // Position 5 gives the resource id "TubeRack5", replacing the id built
                        // from productIndex.
                        systemResourceId = "TubeRack" + position;

                        DriverLibrary.Point3D point = new DriverLibrary.Point3D();
                        point.X = pos.Points["A2"].X;
                        point.Y = pos.Points["A2"].Y;
                        // Z is the arm's touch-plate value minus the tip box height at the target
                        // position. With a touch value of 120 and a box height of 30, Z is 90.
                        // TipBoxHeights is indexed by position, so it must hold an entry for that
                        // position.
                        point.Z = DriverLib.Engine.MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - DriverLib.Engine.MethodAction.Instance.TipBoxHeights[position];
                        point.R = pos.Points["A2"].R;

                        result = DriverLib.Engine.MethodAction.Instance.PlateMove(systemResourceId, point, null, null, DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], DriverLib.Engine.MethodAction.Instance.IsLiquidDetect, DriverLib.Engine.MethodAction.Instance.IsPressureDetect, plateInfo.Offsets[0].X, plateInfo.Offsets[0].Y);
                    }

                    // A second position moves to the B2 point of the same coordinate entry, using
                    // the second offset pair.
                    if (plateInfo.Positions.Length > 1)
                    {
                        int position1 = plateInfo.Positions[1];
                        string systemResourceId1 = "TubeRack" + position1;

                        DriverLibrary.Point3D point1 = new DriverLibrary.Point3D();
                        point1.X = pos.Points["B2"].X;
                        point1.Y = pos.Points["B2"].Y;
                        point1.Z = DriverLib.Engine.MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - DriverLib.Engine.MethodAction.Instance.TipBoxHeights[position1];
                        point1.R = pos.Points["B2"].R;

                        // On bool, &= does not short-circuit, so the second move still runs after
                        // a failed first move. The result is true only when both moves returned
                        // true.
                        result &= DriverLib.Engine.MethodAction.Instance.PlateMove(systemResourceId1, point1, null, null, DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], DriverLib.Engine.MethodAction.Instance.IsLiquidDetect, DriverLib.Engine.MethodAction.Instance.IsPressureDetect, plateInfo.Offsets[1].X, plateInfo.Offsets[1].Y);
                    }
                }
                else
                {
                    DriverLibrary.Point3D point = new DriverLibrary.Point3D();
                    point.X = pos.Points["A2"].X;
                    point.Y = pos.Points["A2"].Y;
                    // Without calibration info, the product index serves as both the resource
                    // number and the TipBoxHeights index. The fixed offsets 14.4 and 11.25 are
                    // passed instead of calibrated ones.
                    point.Z = DriverLib.Engine.MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - DriverLib.Engine.MethodAction.Instance.TipBoxHeights[productIndex];
                    point.R = pos.Points["A2"].R;

                    result = DriverLib.Engine.MethodAction.Instance.PlateMove(systemResourceId, point, null, null, DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], DriverLib.Engine.MethodAction.Instance.IsLiquidDetect, DriverLib.Engine.MethodAction.Instance.IsPressureDetect, 14.4f, 11.25f);
                }
            }
            else
            {
                string systemResourceId = "TubeRack" + productIndex;

                var pos = listPositionCoord.Single(q =>
                {
                    bool match = Byte.Parse(q.TipsLoadPos.Split(',')[0]) == productIndex;

                    match = match && Byte.Parse(q.TipsLoadPos.Split(',')[1]) == selectedChannel;

                    return match;
                });

                // Every PlateMoveChannel call in this branch uses column 1.
                int column = 1;

                if (DriverLib.Engine.MethodAction.Instance.PlateCalibrationInfo.ContainsKey(productIndex))
                {
                    DriverLib.Engine.PlateInfo plateInfo = DriverLib.Engine.MethodAction.Instance.PlateCalibrationInfo[productIndex];

                    if (plateInfo.Positions.Length != 0)
                    {
                        int position = plateInfo.Positions[0];
                        systemResourceId = "TubeRack" + position;

                        DriverLibrary.Point3D point = new DriverLibrary.Point3D();
                        point.X = pos.Points["A2"].X;
                        point.Y = pos.Points["A2"].Y;
                        point.Z = DriverLib.Engine.MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - DriverLib.Engine.MethodAction.Instance.TipBoxHeights[position];
                        point.R = pos.Points["A2"].R;

                        result = DriverLib.Engine.MethodAction.Instance.PlateMoveChannel(systemResourceId, point, DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], column, 0, "Default", DriverLib.Engine.MethodAction.Instance.IsLiquidDetect, DriverLib.Engine.MethodAction.Instance.IsPressureDetect, plateInfo.Offsets[0].X, plateInfo.Offsets[0].Y);
                    }

                    if (plateInfo.Positions.Length > 1)
                    {
                        int position1 = plateInfo.Positions[1];
                        string systemResourceId1 = "TubeRack" + position1;

                        DriverLibrary.Point3D point1 = new DriverLibrary.Point3D();
                        point1.X = pos.Points["B2"].X;
                        point1.Y = pos.Points["B2"].Y;
                        point1.Z = DriverLib.Engine.MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - DriverLib.Engine.MethodAction.Instance.TipBoxHeights[position1];
                        point1.R = pos.Points["B2"].R;

                        result &= DriverLib.Engine.MethodAction.Instance.PlateMoveChannel(systemResourceId1, point1, DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], column, 0, "Default", DriverLib.Engine.MethodAction.Instance.IsLiquidDetect, DriverLib.Engine.MethodAction.Instance.IsPressureDetect, plateInfo.Offsets[1].X, plateInfo.Offsets[1].Y);
                    }
                }
                else
                {
                    DriverLibrary.Point3D point = new DriverLibrary.Point3D();
                    point.X = pos.Points["A2"].X;
                    point.Y = pos.Points["A2"].Y;
                    point.Z = DriverLib.Engine.MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - DriverLib.Engine.MethodAction.Instance.TipBoxHeights[productIndex];
                    point.R = pos.Points["A2"].R;

                    // Unlike the PlateMove fallback, this uncalibrated move passes false for both
                    // detection flags and zero offsets instead of the MethodAction settings.
                    result = DriverLib.Engine.MethodAction.Instance.PlateMoveChannel(systemResourceId, point, DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], column, 0, "Default", false, false, 0f, 0f);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the channel numbers "1" to N as strings for the chosen head. Heads 0 and 1 take N
        /// from the TipsAll of tips1 and tips2, and head 2 always has four channels. Any other
        /// index, including -1 for no selection, gives an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void head_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //加载不同通道数量的关键点
            switch (head.SelectedIndex)
            {
                case 0:
                    // A TipsAll of 8 gives "1" through "8"; Enumerable.Range throws if the
                    // converted count is negative.
                    channelItems = Enumerable.Range(1, Convert.ToInt32(tips1.TipsAll)).Select(i => i.ToString()).ToList();
                    break;
                case 1:
                    channelItems = Enumerable.Range(1, Convert.ToInt32(tips2.TipsAll)).Select(i => i.ToString()).ToList();
                    break;
                case 2:
                    channelItems = Enumerable.Range(1, 4).Select(i => i.ToString()).ToList();
                    break;
                default:
                    channelItems = new List<string>();
                    break;
            }

            channel.ItemsSource = channelItems;

            if (channelItems.Count > 0)
            {
                channel.SelectedIndex = 0;
                // selectedChannel is one-based, so channel index 0 becomes 1. This is the value
                // HightOrSlopeCalibration compares with the second part of TipsLoadPos.
                selectedChannel = channel.SelectedIndex + 1;
            }
            else
            {
                // With no channels, selectedChannel is 0, so the lookup at calibration only matches
                // entries whose second part is 0.
                selectedChannel = 0;
            }
        }

        private void idArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only arm indices 0 and 1 are copied onto the head selector, and higher indices leave
            // the head unchanged. Setting head.SelectedIndex raises its SelectionChanged event. If
            // head_SelectionChanged handles that event, the channel list and selectedChannel are
            // rebuilt before LoadMovePositions runs.
            if (idArmComboBox.SelectedIndex != head.SelectedIndex && idArmComboBox.SelectedIndex < 2)
            {
                //保证id和域或一致
                head.SelectedIndex = idArmComboBox.SelectedIndex;
            }
            // The arm's move positions are loaded on every arm change, whether or not the head was
            // changed.
            LoadMovePositions();
        }
    }
}
