using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace DriverTest.UIView.Common.WindowsManager
{
    /// <summary>
    /// Keeps one busy session for the operations of a kind: whether its result was applied, whether
    /// its window may close, and the work running in the background.
    /// </summary>
    public class OperateBusyDealer
    {
        public bool IsApply { get; set; }
        public bool CanClose { get; set; } = true;
        public bool IsBusy { get; private set; }

        /// <summary>Runs the work in the background, then the completion on the caller's dispatcher.</summary>
        public void BeginBusy(Action work, Action completed)
        {
            IsBusy = true;
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            Task.Run(work).ContinueWith(task => dispatcher.BeginInvoke(new Action(() =>
            {
                IsBusy = false;
                completed();
            })));
        }

        /// <summary>The busy session of the operations whose result is of type T.</summary>
        public static class DealerContext<T>
        {
            public static OperateBusyDealer Dealer { get; } = new OperateBusyDealer();
        }
    }
}
