// Stand-in for the core of the host application the HXFX single-drop and tip-unload pieces come
// from (its FX engine service, its data context, its main view's equipment-check panel, its user
// settings and config-node writer, the puck view models, the location converter): the engine's
// commands run on the simulated machine and succeed, the settings hold plain defaults, a written
// config node is kept in memory.
using System.Collections.Generic;
using DriverLib.Analysis;
using DriverLib.def;
using DriverLib.Device;
using DriverLib.Engine;
using DriverLib.Structure;

namespace MiP200UI.DeviceUnit
{
    /// <summary>The host's FX engine service.</summary>
    public class EngineService
    {
        public static EngineService Instance { get; } = new EngineService();

        public LanguageClass LanguageClass { get; } = new LanguageClass();

        /// <summary>Unloads the tips on the simulated machine.</summary>
        public ErrorCode UnloadTips(UnloadTipsMParamWH param)
        {
            return ErrorCode.From(MethodAction.Instance.UnloadTips(param));
        }

        /// <summary>The simulated machine drops the tips taken at once.</summary>
        public ErrorCode DiscardConsumablesTake(DiscardConsumablesTakeMParam param)
        {
            return new ErrorCode();
        }

        /// <summary>The simulated trash bin has no lid, so nothing is left to open.</summary>
        public void TrashBin_Open()
        {
        }

        /// <summary>The simulated machine runs the aspirate-dilute-dispense node at once.</summary>
        public ErrorCode NodeMethodExecute_AspirateDiluteDispense(AspirateDiluteDispense param)
        {
            return new ErrorCode();
        }

        /// <summary>The simulated machine's tips are clean at once.</summary>
        public void Culture_Clean_Tip()
        {
        }
    }

    /// <summary>The host's language resources.</summary>
    public class LanguageClass
    {
        public LanguageResourceManager resourceManager { get; } = new LanguageResourceManager();
    }

    /// <summary>Language lookups (hidden text): each returns "Message " + its key.</summary>
    public class LanguageResourceManager
    {
        public string GetString(string name)
        {
            return "Message " + name;
        }
    }

    /// <summary>The host's data context: its devices and its FX engine.</summary>
    public class DataContext
    {
        public List<HardwareResources> gDevices { get; } = new List<HardwareResources> { HardwareResources.GC };
        public EngineService FXEngine { get; } = EngineService.Instance;
    }

    /// <summary>The host's main view.</summary>
    public class MainUC
    {
        public static MainUC Instance { get; } = new MainUC();

        public EquipmentCheckPanel PnlEquipmentCheck { get; } = new EquipmentCheckPanel();
    }

    /// <summary>The equipment-check panel of the host's main view.</summary>
    public class EquipmentCheckPanel
    {
        /// <summary>The simulated machine runs no bubble detection, so nothing is left to stop.</summary>
        public void btnBubbleStop_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}

namespace MiP200UI.RefClass
{
    /// <summary>The host's user settings.</summary>
    public static class UserConfigHelper
    {
        public static bool Allow119Error { get; set; }
    }

    /// <summary>The host's config-node writer: a node's flags are kept by file and node path.</summary>
    public static class HWWHNode
    {
        private static readonly Dictionary<string, bool> nodes = new Dictionary<string, bool>();

        public static void WriteNodeVariate_BoolArr_AllowLearn(bool value, string node, string path)
        {
            lock (nodes)
            {
                nodes[path + "|" + node] = value;
            }
        }
    }

    /// <summary>A checkable reagent position of the single drop ("Pos1", "Pos2", ...).</summary>
    public class UIDoubleParam
    {
        public bool? IsChecked { get; set; }
        public string Checkbox_Var { get; set; }
    }

    /// <summary>A puck seat of the tip station: its location code and puck type.</summary>
    public class IPUMainPuckViewModel
    {
        public int Puck_LocationCode { get; set; }
        public Enum_PuckType PuckType { get; set; }
    }

    /// <summary>The liquid heights of the single drop's target.</summary>
    public class HUAInfo
    {
        public double HUA_point_Liquid { get; set; }
    }

    /// <summary>Converts deck positions into pipette indices; on the simulated deck a position's
    /// pipette index is its number.</summary>
    public static class DeviceLocationConvert
    {
        public static int channelId_Convert_pipId(int channelId, bool reverse, bool oneBased)
        {
            return channelId;
        }
    }
}
