/*
 * Adapts the framework BackgroundWorker to the import code's IBackgroundWorker interface through
 * explicit interface members that forward to the base class. Callers reach these members only
 * through an IBackgroundWorker reference.
 */
namespace ProfileImportWorkers
{
	sealed class ImportProfileWorker : System.ComponentModel.BackgroundWorker, FtpManagerLite.ConnectionProfileManager.ImportProfiles.IBackgroundWorker
	{
		bool FtpManagerLite.ConnectionProfileManager.ImportProfiles.IBackgroundWorker.CancellationPending
		{
			get
			{
				return base.CancellationPending;
			}
		}


		/// <summary>
		/// Handlers added here go onto the base event, so they run when the base worker raises it.
		/// </summary>
		event System.ComponentModel.DoWorkEventHandler FtpManagerLite.ConnectionProfileManager.ImportProfiles.IBackgroundWorker.DoWork
		{
			add
			{
				base.DoWork += value;
			}
			remove
			{
				base.DoWork -= value;
			}
		}


		event System.ComponentModel.ProgressChangedEventHandler FtpManagerLite.ConnectionProfileManager.ImportProfiles.IBackgroundWorker.ProgressChanged
		{
			add
			{
				base.ProgressChanged += value;
			}
			remove
			{
				base.ProgressChanged -= value;
			}
		}


		event System.ComponentModel.RunWorkerCompletedEventHandler FtpManagerLite.ConnectionProfileManager.ImportProfiles.IBackgroundWorker.RunWorkerCompleted
		{
			add
			{
				base.RunWorkerCompleted += value;
			}
			remove
			{
				base.RunWorkerCompleted -= value;
			}
		}


		/// <summary>
		/// The base call throws InvalidOperationException unless WorkerReportsProgress is true.
		/// </summary>
		void FtpManagerLite.ConnectionProfileManager.ImportProfiles.IBackgroundWorker.ReportProgress(int percentProgress, object userState)
		{
			base.ReportProgress(percentProgress, userState);
		}


		/// <summary>
		/// The base call throws InvalidOperationException if the worker is already busy.
		/// </summary>
		void FtpManagerLite.ConnectionProfileManager.ImportProfiles.IBackgroundWorker.RunWorkerAsync()
		{
			base.RunWorkerAsync();
		}


		/// <summary>
		/// The base call throws unless WorkerSupportsCancellation is true.
		/// </summary>
		void FtpManagerLite.ConnectionProfileManager.ImportProfiles.IBackgroundWorker.CancelAsync()
		{
			base.CancelAsync();
		}
	}
}
