using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using DriverTest.UIView.Common;
using Newtonsoft.Json;

namespace DriverTest
{
    /// <summary>The descriptions of the program's resources; no file holds them, so a key gives its hidden form.</summary>
    public static class ResxHelper
    {
        public static string GetDescription(string key)
        {
            return "Message " + key;
        }
    }
}

namespace DriverTest.UIView
{
    /// <summary>The calibration points of the storage tool, by number: the simulated machine holds each one, on arm 1.</summary>
    public static class hsmApp
    {
        public static CalibrationTable Calib { get; } = new CalibrationTable();

        public class CalibrationTable
        {
            public bool GetPosCoord(int ptPoint, out PositionCoord coord)
            {
                coord = new PositionCoord { ptPoint = ptPoint, ArmId = 1 };
                return true;
            }
        }
    }

    /// <summary>The storage tool's regions of points and its gripper points.</summary>
    public static class CommonMethod
    {
        /// <summary>The regions of each point group ("PT" and its number), each by name and id.</summary>
        public static Dictionary<string, List<Dictionary<string, string>>> GetPtDetail()
        {
            return new Dictionary<string, List<Dictionary<string, string>>>
            {
                { "PT1", new List<Dictionary<string, string>> { new Dictionary<string, string> { { "name", "右料层" }, { "id", "1" } } } },
                { "PT2", new List<Dictionary<string, string>> { new Dictionary<string, string> { { "name", "左料层" }, { "id", "2" } } } },
            };
        }

        /// <summary>The points of each gripper.</summary>
        public static Dictionary<string, List<PositionCoord>> GetPtGripper()
        {
            return new Dictionary<string, List<PositionCoord>>
            {
                { "左夹爪", new List<PositionCoord> { new PositionCoord { ptPoint = 36, ArmId = 1 } } },
                { "右夹爪", new List<PositionCoord> { new PositionCoord { ptPoint = 1523, ArmId = 1 } } },
            };
        }
    }

    /// <summary>The device the storage tool serves and the user at it.</summary>
    public static class UdsLocalHelper
    {
        public static DeviceInformation DeviceInfo { get; } = new DeviceInformation();
        public static UserInformation UserInfo { get; } = new UserInformation();

        public class DeviceInformation
        {
            /// <summary>The machine's arm of each unit, by the unit's name.</summary>
            public Dictionary<string, object> Deviceconfig { get; } = new Dictionary<string, object> { { "上料层", "上料层" } };

            /// <summary>The racks of the two layers, by their asset type.</summary>
            public List<Dictionary<string, string>> RackListOne { get; } = new[] { "left", "right", "gripper" }.Select(t => new Dictionary<string, string> { { "asset_type", t } }).ToList();
            public List<Dictionary<string, string>> RackListTwo { get; } = new[] { "left", "right", "gripper" }.Select(t => new Dictionary<string, string> { { "asset_type", t } }).ToList();
        }

        public class UserInformation
        {
            public string Username { get; set; } = Environment.UserName;
            public string staffno { get; set; } = string.Empty;
        }
    }

    /// <summary>The store positions of the left and right grippers.</summary>
    public static class ArmModel
    {
        public static int[] posX_left_store = new int[1];
        public static float[] posZ_left_store = new float[1];
        public static int[] posX_right_store = new int[1];
        public static float[] posZ_right_store = new float[1];
        public static float posLM_left;
        public static float posLM_right;
    }

    public static class LoggerExtensions
    {
        public static void WriteLog(string category, string message)
        {
            Trace.WriteLine(message, category);
        }
    }

    public static class XMessageBox
    {
        public static MessageBoxResult Show(string message)
        {
            return MessageBox.Show(message);
        }

        public static void ShowError(string message)
        {
            MessageBox.Show(message, "Error", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>The operation log of the storage tool's buttons.</summary>
    public class LogOper
    {
        public static LogOper Instance { get; } = new LogOper();

        public void WriteDriverInfoByManage(LogOper_RecordObj record)
        {
            Trace.WriteLine(JsonConvert.SerializeObject(record), nameof(LogOper));
        }
    }

    public class LogOper_RecordObj
    {
        public string Devicename { get; set; }
        public string Opertypename { get; set; }
        public string Opername { get; set; }
        public string Operstaff { get; set; }
        public DateTime Opertime { get; set; }
        public string SystemId { get; set; }
        public string Perator_Id { get; set; }
    }

    /// <summary>A section of the settings and the entry in it that an area's values are written to.</summary>
    public class AreaSetting
    {
        public string name { get; set; }
        public string segname { get; set; }
    }
}
