using System;
using System.Threading;
using System.Threading.Tasks;

namespace BlueDataPushClient.Utilities
{
    /// <summary>
    /// Runs one cancellable background task at a time (test connection, test e-mail)
    /// </summary>
    public class BlueTaskHelper
    {
        private static readonly BlueTaskHelper instance = new BlueTaskHelper();
        private CancellationTokenSource _tokenSource;

        public static BlueTaskHelper getInstance()
        {
            return instance;
        }

        /// <summary>
        /// Runs the work in the background; onCompleted runs when the work ends or the task is canceled, whichever comes first
        /// </summary>
        public Task ExecuteTask(Action work, Action onCompleted)
        {
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            // Only the latest source is kept, so CancelTask and IsCanceled act on the newest task
            // only.
            _tokenSource = tokenSource;
            Task workTask = Task.Run(work);
            // This never completes unless canceled. Canceling does not stop the work; it only lets
            // onCompleted run early while the work goes on.
            Task canceled = Task.Delay(Timeout.Infinite, tokenSource.Token);
            return Task.WhenAny(workTask, canceled).ContinueWith(t => onCompleted());
        }

        public bool IsCanceled()
        {
            CancellationTokenSource tokenSource = _tokenSource;
            // True when no task has started, or after ClearTokensource.
            return tokenSource == null || tokenSource.IsCancellationRequested;
        }

        public void CancelTask()
        {
            _tokenSource?.Cancel();
        }

        public void ClearTokensource()
        {
            _tokenSource = null;
        }
    }
}
