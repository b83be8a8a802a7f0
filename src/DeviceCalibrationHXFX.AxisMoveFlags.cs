/*
 * Holds one boolean flag per axis and pump on the calibration control. Every property reads and
 * writes its own underscore-named field, and the accessors do no checks and have no side effects.
 * Setting a flag therefore does not command any hardware, and reading one returns the last value
 * stored. The numbered suffixes pair axes of the same kind, and the gripper flags repeat that
 * pairing for UD, FB and Rotate.
 */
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
            // Any value is accepted and stored at once, and nothing here ties the flag to the axis
            // itself. A flag that is set true stays true until some caller writes false.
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
            get => _axisIsMoveGrab;
            set => _axisIsMoveGrab = value;
        }

        /// <summary>
        /// Grab2 is stored apart from Grab, so setting one flag never changes the other. The same
        /// holds for each numbered pair below.
        /// </summary>
        public bool AxisIsMoveGrab2
        {
            get => _axisIsMoveGrab2;
            set => _axisIsMoveGrab2 = value;
        }

        public bool AxisIsMoveGrabUD
        {
            get => _axisIsMoveGrabUD;
            set => _axisIsMoveGrabUD = value;
        }

        public bool AxisIsMoveGrabUD2
        {
            get => _axisIsMoveGrabUD2;
            set => _axisIsMoveGrabUD2 = value;
        }

        public bool AxisIsMoveGrabFB
        {
            get => _axisIsMoveGrabFB;
            set => _axisIsMoveGrabFB = value;
        }

        public bool AxisIsMoveGrabFB2
        {
            get => _axisIsMoveGrabFB2;
            set => _axisIsMoveGrabFB2 = value;
        }

        public bool AxisIsMoveGrabRotate
        {
            get => _axisIsMoveGrabRotate;
            set => _axisIsMoveGrabRotate = value;
        }

        public bool AxisIsMoveGrabRotate2
        {
            get => _axisIsMoveGrabRotate2;
            set => _axisIsMoveGrabRotate2 = value;
        }

        /// <summary>
        /// Pump1 to Pump4 follow the same pattern as the arm, pipetting and gripper axes.
        /// </summary>
        public bool AxisIsMovePump1
        {
            get => _axisIsMovePump1;
            // The pump setters follow the same rule as the axis setters: they only store the
            // value.
            set => _axisIsMovePump1 = value;
        }

        public bool AxisIsMovePump2
        {
            get => _axisIsMovePump2;
            set => _axisIsMovePump2 = value;
        }

        public bool AxisIsMovePump3
        {
            get => _axisIsMovePump3;
            set => _axisIsMovePump3 = value;
        }

        public bool AxisIsMovePump4
        {
            get => _axisIsMovePump4;
            set => _axisIsMovePump4 = value;
        }

    }
}
