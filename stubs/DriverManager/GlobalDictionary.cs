// Stand-in for the robot driver's global registry of arms (DriverManager.GlobalDictionary): every
// arm is the registry's gantry axes component; an axis's task queue runs a task at once.
using System;
using DriverManager.DriverLibrary;

namespace DriverManager
{
    public static class GlobalDictionary
    {
        public static AxesComp GetAxisSet(int armId) => ComponentsManager.Instance.ComponentDic["axesGantryComp"] as AxesComp;

        public static AxisTasks GetAxisByType(string key) => new AxisTasks();
    }

    /// <summary>The tasks queued on an axis.</summary>
    public class AxisTasks
    {
        public void Push(Action task) => task?.Invoke();
    }
}
