using System;
using System.Threading.Tasks;

namespace CommonHelper_HX
{
    /// <summary>
    /// Runs work off the UI thread.
    /// </summary>
    public static class ThreadHX
    {
        public static Task RunOnTask(Action action)
        {
            return Task.Run(action);
        }
    }
}
