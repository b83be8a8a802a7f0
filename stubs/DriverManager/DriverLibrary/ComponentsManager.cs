// Stand-in for the robot driver's component registry (DriverManager.DriverLibrary.ComponentsManager):
// the simulated machine's components, by every key the program looks them up with: one component
// of the machine's axes and grippers, one of its tips, its channels and its two motor buses; a gripper
// component that lists the gripper's axes (HXFX, MITAFEN) and, on the X5, a gripper and a tips component
// that list views of the machine's axes, as its screen reads them.
using System.Collections.Generic;
using System.Linq;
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
            // One machine: every axes and gripper key names the one component of its axes and grippers
            // (but the two gripper keys below), every tips key the one tips component.
            GrippersComp machine = DriverLibraryStorage.gripperComp;
            foreach (string key in new[]
            {
                HXConstant.Component_Axes, "AxesComp", DriverType.AxesCard.ToString(), CNCLabel.Axis1.ToString(),
                ComponentCatalog.ComponentName.Main.Axes_1, "RootComp_0/Axes0", "机械手1", "Gantry1_FanucCRX_CY5", "",
                "IGESAirHandle", "WELDERIO_LVPCI_AXIS", "WELDERIO_LVPCI_GRIPPERS", "AxesPositions", "Gripper",
                DeviceIpComponetFactoryAssemly.DeviceIp + "AXNS", DeviceIpComponetFactoryAssemly.DeviceIp + "Grippers_1",
                FlowConst.AXES_COMP, FlowConst.GRIPPERS_COMP, "Message 1566", "Message 1596", "Grippers", "grippers", "AXES",
                "GRIPPERS", "axesGantryComp", "grippers1", "text_1566", "text_1596", DeviceDriverInstance.DeviceDriver.Xy_Axis,
                "Axes_0", "Grippers_0",
            })
            {
                ComponentDic[key] = machine;
            }
            foreach (string key in new[]
            {
                "TipsComp", "IGESTips", "WELDERIO_LVPCI_TIPS", "Tips", DeviceIpComponetFactoryAssemly.DeviceIp + "Tips",
                FlowConst.TIPS_COMP, "Message 1580", "TIPS", "diTipsComp", "text_1580", "Tips_0",
            })
            {
                ComponentDic[key] = DriverLibraryStorage.tipsComp;
            }
            // The X5 screen reads the gripper component's axes as the gripper's own (Axis1 to Axis4) and the tips
            // component's as each channel's Z (Tip1) and its head's Y (Tip2): on that device, views of the store's.
            if (SimulatedAxes.Device == "X5")
            {
                ComponentDic["Grippers"] = new GrippersComp(new[] { "Grab", "GrabUD", "GrabFB", "GrabRotate" }
                    .SelectMany((name, i) => SimulatedAxes.Views("Axis" + (i + 1), name)).ToList());
                ComponentDic["Tips"] = new TipsComp(SimulatedAxes.Views("Tip1", Enumerable.Range(1, 8).Select(c => "Z" + c).ToArray())
                    .Concat(SimulatedAxes.Views("Tip2", "Y1", "Y2")).ToList());
            }
            // The HXFX and MITAFEN screens read their grippers' components as the gripper's own axes.
            ComponentDic["IGESMan"] = ComponentDic["IGESPU"] = new GrippersComp(new[] { "Grab", "GrabUD", "GrabFB", "GrabRotate" }.Select(SimulatedAxes.Find).ToList());
            ComponentDic["Channels"] = new ChannelsComp();
            ComponentDic["Gripper_HC"] = new HXGripper_HC.HCMotorDriverBus();
            ComponentDic["GripperMotor"] = new GripperMotorComp();
        }
    }
}
