/*
 * Holds the state of a WPF user control for device calibration: the point types, edge-finding
 * confidence, edge angle, focus offsets, T0/T3 move values, spectral line values and check-wafer
 * property, each with a default. The constructor only builds the XAML layout and sets none of
 * these fields.
 */
using DriverLibrary;
using DriverLib.Engine;
using DriverManager;
using DriverTest.Config;
using DriverTest.DeviceEngine.Devices;
using DriverTest.UIView.Common;
using DriverTest.ViewModel;
using Newtonsoft.Json;
using PropertyChanged;
using static DriverLib.Engine.HDataEngine;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using DriverTest.Utilities;
using MahApps.Metro.Controls;
using DataRWDalDrive;
using DriverTest.Dao;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite200.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationLite200 : System.Windows.Controls.UserControl
    {
        #region 字段
        #endregion

        #region 实例化
        /// <summary>
        /// Starts as null and the constructor does not assign it, so it must be set before any use.
        /// </summary>
        ParamsDao _ParamsDao = null;
        #endregion

        #region 通信变量

        #endregion

        #region 版本信息
        #endregion

        #region 枚举量

        #region 刷新页面的枚举
        /// <summary>
        /// Both axis point types start as Clip.
        /// </summary>
        AxesPointType _1PointType = AxesPointType.Clip;
        AxesPointType _2PointType = AxesPointType.Clip;
        #endregion

        #region 寻边置信度
        ConfidenceLevel _FindWaferConfidence = ConfidenceLevel.L1;
        #endregion

        #region 扫描速度
        #endregion

        #region 扫描宽度
        //边缘角度选择
        WaferAlignAngle _WaferAlignAngle = WaferAlignAngle.Angle_180;

        #endregion
        #endregion


        #region 参数
        int _F0_Z_PosOffset = 0;//正面对焦Z轴上升偏移量
        int _B0_Z_PosOffset = 0;//背面对焦Z轴上升偏移量
        /// <summary>
        /// Has no initializer, so as a field it starts at 0.0.
        /// </summary>
        double _Depth;// 深度 对射原始坐标平面
        int _T0_Angle = 0;//T0点旋转角度
        int _T0_DistanceX = 0;//T0点移动X轴位置
        int _T0_DistanceY = 0;//T0点移动Y轴位置
        int _T3_Angle = 0;
        int _T3_DistanceX = 0;
        int _T3_DistanceY = 0;
        int _F0_LinePosL = 0;   //正前光谱线L相关值
        int _F0_LineVar = 0;   //正前光谱线L相关值

        int _B0_LinePosL = 0;   //正前光谱线L相关值
        int _B0_LineVar = 0;   //正前光谱线L相关值

        int _B0_Z_Offset = 0;//正面对焦Z轴上升偏移量
        /// <summary>
        /// Starts at 200 rather than 0, unlike the other measured values.
        /// </summary>
        double _F0_dst_Width = 200;//量测到的静止光源轴宽度

        /// <summary>
        /// Starts empty rather than null, so string calls on it need no null check.
        /// </summary>
        string _Check_wafer_property = string.Empty;//检查片属性 0 3 7 12
        #endregion
        #region 构造函数
        public DeviceCalibrationLite200()
        {
            // Loads the XAML layout and binds its named elements, so it must run before any named
            // control is touched.
            InitializeComponent();
        }
        #endregion
        /// <summary>
        /// A private auto-property that stays null until assigned.
        /// </summary>
        int[] appPages { get; set; }
        #region 事件跳转

        #endregion


        #region Load事件

        #endregion

        #region 自动调节事件
        #endregion
    }
}
