/*
 * Interface over the BackgroundWorker members used for work, progress, completion and
 * cancellation, using System.ComponentModel delegate types.
 */
using System.ComponentModel;

namespace FtpManagerLite.ConnectionProfileManager.ImportProfiles
{
    public interface IBackgroundWorker
    {
        bool CancellationPending { get; }

        event DoWorkEventHandler DoWork;

        event ProgressChangedEventHandler ProgressChanged;

        event RunWorkerCompletedEventHandler RunWorkerCompleted;


        void ReportProgress(int percentProgress, object userState);

        void RunWorkerAsync();

        void CancelAsync();
    }
}
