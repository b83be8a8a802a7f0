// Stand-in for the robot driver's component registry (DriverManager.DriverLibrary.ComponentsManager):
// the simulated machine's components, by every key the program looks them up with. All axis keys
// name the one simulated axes component.
using System.Collections.Generic;
using DataRWDalDrive;
using DriverLib;
using DriverLibrary;
using DriverManager.GVL;

namespace DriverManager.DriverLibrary
{
    public class ComponentsManager
    {
        public static ComponentsManager Instance => Singleton<ComponentsManager>.Instance;

        public Dictionary<string, object> ComponentDic { get; } = new Dictionary<string, object>();

        public ComponentsManager()
        {
            AxesComp axes = X9Machine;
            foreach (string key in new[]
            {
                HXConstant.Component_Axes, "AxesComp", DriverType.AxesCard.ToString(), CNCLabel.Axis1.ToString(),
                ComponentCatalog.ComponentName.Main.Axes_1, "RootComp_0/Axes0", "机械手1", "Gantry1_FanucCRX_CY5", "",
            })
            {
                ComponentDic[key] = axes;
            }
            ComponentDic["TipsComp"] = new TipsComp();
            ComponentDic["IGESAirHandle"] = new AxesComp();
            ComponentDic["IGESTips"] = new TipsComp();
            ComponentDic["IGESMan"] = new GrippersComp();
            ComponentDic["IGESPU"] = new GrippersComp();
            ComponentDic["WELDERIO_LVPCI_AXIS"] = new AxesComp();
            ComponentDic["WELDERIO_LVPCI_TIPS"] = new TipsComp();
            ComponentDic["WELDERIO_LVPCI_GRIPPERS"] = new GrippersComp();
            ComponentDic["AxesPositions"] = DriverManager._DriverManager.AxesCompHandle;
            ComponentDic["Tips"] = DriverLibraryStorage.tipsComp;
            ComponentDic["Gripper"] = DriverManager._DriverManager.GrippersCompHandle;
            ComponentDic[DeviceIpComponetFactoryAssemly.DeviceIp + "AXNS"] = axes;
            ComponentDic.TryAdd(DeviceIpComponetFactoryAssemly.DeviceIp + "Tips", DriverLibraryStorage.tipsComp);
            ComponentDic[DeviceIpComponetFactoryAssemly.DeviceIp + "Grippers_1"] = DriverManager._DriverManager.GrippersCompHandle;
            ComponentDic[FlowConst.AXES_COMP] = new AxesComp();
            ComponentDic[FlowConst.TIPS_COMP] = new TipsComp();
            ComponentDic[FlowConst.GRIPPERS_COMP] = new GrippersComp();
            ComponentDic["Message 1566"] = new AxesComp();
            ComponentDic["Message 1580"] = new TipsComp();
            ComponentDic["Message 1596"] = new GrippersComp();
            ComponentDic["Grippers"] = X9Machine;
            ComponentDic["Channels"] = new ChannelsComp();
            ComponentDic["Gripper_HC"] = new HXGripper_HC.HCMotorDriverBus();
            ComponentDic["grippers"] = new GrippersComp();
            // The Lite200 screen's machine: its axes and grippers are one component.
            GrippersComp lite200 = new GrippersComp();
            ComponentDic["AXES"] = lite200;
            ComponentDic["GRIPPERS"] = lite200;
            ComponentDic["TIPS"] = new TipsComp();
            ComponentDic["axesGantryComp"] = axes;
            ComponentDic["diTipsComp"] = new TipsComp();
            ComponentDic["grippers1"] = new GrippersComp();
            ComponentDic["text_1566"] = axes;
            ComponentDic["text_1580"] = DriverLibraryStorage.tipsComp;
            ComponentDic["text_1596"] = axes;
            ComponentDic[DeviceDriverInstance.DeviceDriver.Xy_Axis] = axes;
            ComponentDic["Axes_0"] = axes;
            ComponentDic["Tips_0"] = DriverLibraryStorage.tipsComp;
            ComponentDic["Grippers_0"] = DriverManager._DriverManager.GrippersCompHandle;
        }

        /// <summary>The X9's axes and grippers are one simulated machine; every axes key names it.</summary>
        private static GrippersComp X9Machine => x9Machine ??= new GrippersComp();

        private static GrippersComp x9Machine;
    }
}
