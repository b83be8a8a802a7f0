// Stand-in for the robot driver's automation-test interface (DriverLib.Engine.TestAPI) and the
// engine it addresses: the simulated machine carries out each test command on MethodAction.
using System;
using System.Collections.Generic;
using DriverLibrary;

namespace DriverLib.Engine
{
    public class DriverEngine
    {
        public static DriverEngine Instance { get; } = new DriverEngine();

        /// <summary>The handle of the simulated engine; never zero.</summary>
        public IntPtr Engine { get; } = new IntPtr(1);
    }

    public static class TestAPI
    {
        public static bool AutomationTestGripTipsPosition(IntPtr engine, UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param).Result == ResultType.Pass;

        public static bool AutomationTestUnloadTipsReady(IntPtr engine, UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param).Result == ResultType.Pass;

        public static bool AutomationTestUnloadTips(IntPtr engine, UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param).Result == ResultType.Pass;

        public static bool AutomationTestUnloadTipsUnExecute(IntPtr engine, UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param).Result == ResultType.Pass;

        public static bool AutomationTestGripTips(IntPtr engine, GripTransportMParam param) => MethodAction.Instance.Transfer(param).Result == ResultType.Pass;

        public static bool AutomationTestChoiceMsg(IntPtr engine, ChoiceMParamWH param) => MethodAction.Instance.Choice(param).Result == ResultType.Pass;

        public static bool AutomationTestLoadTips(IntPtr engine, LoadTipsMParamWH param) => MethodAction.Instance.LoadTip(param).Result == ResultType.Pass;

        /// <summary>
        /// The working and taught positions of the two teaching areas (0 right, 1 left): the
        /// simulated machine's arm positions, none taught; 0 is success.
        /// </summary>
        public static int AutomationTestGetDeviceData(IntPtr engine, ref Dictionary<int, Point3D> workAxis, ref Dictionary<int, Point3D> taughtAxis)
        {
            var axes = (DriverManager.AxesComp)DriverManager.DriverLibrary.ComponentsManager.Instance.ComponentDic[HXConstant.Component_Axes];
            for (int area = 0; area < 2; area++)
            {
                AxisSet axisSet = axes.GetAxisSet(area + 1);
                workAxis[area] = new Point3D(axes.GetPosition(axisSet.X), axes.GetPosition(axisSet.Y), axes.GetPosition(axisSet.Z), 0f);
                taughtAxis[area] = new Point3D(0f, 0f, 0f, 0f);
            }
            return 0;
        }

        /// <summary>0 is success.</summary>
        public static int AutomationTestSetSystemCapacity(IntPtr engine, CoatingMParamWH param) => MethodAction.Instance.Coating(param).Result == ResultType.Pass ? 0 : -1;
    }
}
