using DriverLib.Engine;
using DriverManager;
using DriverTest.UIView.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using PropertyChanged;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// Each AxisIsMove property is a plain pass-through to its own field, with no notification
        /// code in the accessors themselves; change notification, if any, comes from
        /// PropertyChanged.Fody weaving.
        /// </summary>
        public bool AxisIsMoveX2
        {
            get => _axisIsMoveX2;
            set => _axisIsMoveX2 = value;
        }

        public bool AxisIsMoveY1
        {
            get => _axisIsMoveY1;
            set => _axisIsMoveY1 = value;
        }

        public bool AxisIsMoveY2
        {
            get => _axisIsMoveY2;
            set => _axisIsMoveY2 = value;
        }

        public bool AxisIsMoveZ1
        {
            get => _axisIsMoveZ1;
            set => _axisIsMoveZ1 = value;
        }

        public bool AxisIsMoveZ2
        {
            get => _axisIsMoveZ2;
            set => _axisIsMoveZ2 = value;
        }

        public bool AxisIsMoveS1
        {
            get => _axisIsMoveS1;
            set => _axisIsMoveS1 = value;
        }

        public bool AxisIsMoveS2
        {
            get => _axisIsMoveS2;
            set => _axisIsMoveS2 = value;
        }

        public bool AxisIsMoveGrab
        {
            get => ArYhc9FT1p;
            set => ArYhc9FT1p = value;
        }

        public bool AxisIsMoveGrab2
        {
            get => u5fhvJQ8FG;
            set => u5fhvJQ8FG = value;
        }

        public bool AxisIsMoveGrabUD
        {
            get => PGchex2UAq;
            set => PGchex2UAq = value;
        }

        public bool AxisIsMoveGrabUD2
        {
            get => Yfnh4INFol;
            set => Yfnh4INFol = value;
        }

        public bool AxisIsMoveGrabFB
        {
            get => AoehtunaRa;
            set => AoehtunaRa = value;
        }

        public bool AxisIsMoveGrabFB2
        {
            get => GxghWbJ00p;
            set => GxghWbJ00p = value;
        }

        public bool AxisIsMoveGrabRotate
        {
            get => GNqhxYiKbV;
            set => GNqhxYiKbV = value;
        }

        public bool AxisIsMoveGrabRotate2
        {
            get => E5Lh6FAqnS;
            set => E5Lh6FAqnS = value;
        }

        /// <summary>
        /// Pump1 to Pump4 follow the same pattern as the arm, pipetting and gripper axes.
        /// </summary>
        public bool AxisIsMovePump1
        {
            get => qyWhI7DvDV;
            set => qyWhI7DvDV = value;
        }

        public bool AxisIsMovePump2
        {
            get => elThGffZPh;
            set => elThGffZPh = value;
        }

        public bool AxisIsMovePump3
        {
            get => eI9hT8QdNq;
            set => eI9hT8QdNq = value;
        }

        public bool AxisIsMovePump4
        {
            get => e1XhmObfaA;
            set => e1XhmObfaA = value;
        }

    }
}
