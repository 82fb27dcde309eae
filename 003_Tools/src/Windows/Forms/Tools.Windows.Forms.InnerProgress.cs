/*
 * Shows a shared progress form on a thread of its own and lets long work poll for a user's request
 * to cancel. The form lives in the static frmProgress, shared by all instances; StartProgress
 * starts a thread that shows it modally, and StopProgress closes it and puts a new one in its
 * place unless this instance's nested-progress stack holds more than its base level. Cancel
 * requests go through the static RequestClose event: RaiseRequestClose fires it, the handler added
 * at each show sets the static ProgressRequestToClose flag, and
 * CheckReguestToCloseAndThrowException turns that flag into a ProgressCloseException.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Tools.Windows.Forms
{
	[Obsolete("Tato trieda je zastarala. Novsia je InnerProgress2, ktora zaroven meni sposob ovadania. Uz sa progres neobvlada cez formular, ale priamo cez InnerProgress2 instanciu.")]
	public class InnerProgress
	{
		internal static InnerProgressForm2 frmProgress = new InnerProgressForm2();
		/// <summary>
		/// The collection starts with one base level, so a Count above 1 means a nested progress is
		/// still open.
		/// </summary>
		private InnerProgressValueCollection innnerProgressValueCollection = new InnerProgressValueCollection("InnerProgress - init property");

		private Thread thr;
		internal Thread ProgressThread
		{
			get { return thr; }
			set { thr = value; }
		}

		[Obsolete("Tato trieda a vsetky jej vlasnosti su zastarale. Novsia je InnerProgressForm2, ktora zaroven meni sposob ovadania. Uz sa progres neobvlada cez formular, ale priamo cez InnerProgress2 instanciu.")]
		public static InnerProgressForm2 ProgressForm
		{
			get { return frmProgress; }
			set { frmProgress = value; }
		}
		static bool progressRequestToClose = false;
		public static bool ProgressRequestToClose
		{
			get { return progressRequestToClose; }
			set { progressRequestToClose = value; }
		}

		public void StartProgress()
		{
			StartProgress(true);
		}
		public void StartProgress(bool activateForm)
		{
			try
			{
				if (frmProgress.IsAlive && frmProgress.IsShowed) 
				{
					InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToShortTimeString() + " Vlakno sa pokusilo zobrazit progres, ktory uz bol zobrazeny.");
					return; 
				}
				frmProgress.RequestCloseByLoad = false;
				frmProgress.ActivateForm = activateForm;
				thr = new Thread(new ThreadStart(ShowProgressForm));
				thr.Start();

				int i = 0;
				// Polls every 100 ms; after the seventh sleep, about 0.7 s, i is 7 and the wait
				// ends with a warning even if the form is not yet alive.
				while (!frmProgress.IsAlive)
				{
					i++;
					Thread.Sleep(100);
					if (i > 6)
					{
						InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToShortTimeString() + " Cakanie na vytvorenie formulara progressbar-u neuspesne.");
						break;
					}
				}
			}
			catch (Exception ex)
			{ 
				InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
			}
		}
		public void StopProgress() { StopProgress(false); }
		public void StopProgress(bool abortThread)
		{
			try
			{
				if (InnerProgressValueCollection.Count > 1)
				{
					InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToString("HH:mm:ss.ffffff ") + "Cannot stop inner progress - It is in inner progress '" + InnerProgressValueCollection[InnerProgressValueCollection.Count - 1].Name + "'.");
					return; 
				}
				frmProgress.Close();
				if(abortThread)
					thr.Abort();

				// A fresh form and a cleared flag keep the next StartProgress from reusing a
				// closed form or seeing an old cancel request.
				frmProgress = new InnerProgressForm2();
				ProgressRequestToClose = false;
			}
			catch (Exception ex)
			{
				InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
			}
		}
		
		private void ShowProgressForm()
		{
			try
			{
				// Each show adds one more handler to the static event; all of them set the same
				// flag, so duplicates have no further effect.
				RequestClose += new EventHandler(Progress_RequestClose);

				if (frmProgress.IsDisposed)
					frmProgress = new InnerProgressForm2();
				
				if(beforeShowProgress!=null)
					beforeShowProgress(null,EventArgs.Empty);

				// ShowDialog blocks this thread until the form closes, so the caller of
				// StartProgress carries on meanwhile.
				if (frmProgress.ActivateForm)
					frmProgress.ShowDialog();
				else
					frmProgress.ShowDialog();
			}
			catch (Exception ex)
			{
				InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
			}
		}
		private void Progress_RequestClose(object sender, EventArgs e)
		{

			ProgressRequestToClose = true;
		}

		static event EventHandler requestClose;
		public static event EventHandler RequestClose
		{
			add { requestClose += value; }
			remove { requestClose -= value; }
		}
		
		event EventHandler beforeShowProgress;
		public event EventHandler BeforeShowProgress
		{
			add { beforeShowProgress+=value; }
			remove { beforeShowProgress-=value; }
		}
		internal static void RaiseRequestClose()
		{
			// Runs the subscribed handlers on the caller's thread; a handler exists only after
			// some instance has shown the form.
			requestClose(null,null);
		}

		public static void CheckReguestToCloseAndThrowException()
		{
			if (ProgressRequestToClose)
				throw new ProgressCloseException("Prerušenie užívateľom.");
		}

		bool requestCloseByLoad=false;
		public bool RequestCloseByLoad { get { return requestCloseByLoad; } set { requestCloseByLoad=value; } }
		internal InnerProgressValueCollection InnerProgressValueCollection
		{
			get { return this.innnerProgressValueCollection; }
			set { this.innnerProgressValueCollection = value; }
		}
	}

}
