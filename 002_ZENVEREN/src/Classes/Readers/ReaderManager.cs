/*
 * Starts and stops every configured reader, hooks each reader's read and read-failure events, and
 * turns an accepted read into a data transfer. Start() and Stop() walk readerCollection and give
 * each reader its own exception handling, so one failing device does not stop the rest; failures
 * are recorded in the manager's message collection. A read is first passed on through
 * ReaderManagerReadCodeEvent, and only after those handlers return does reader_ReadCode pick the
 * reader's task and activity lists and run a Transfer. Each reader's Started flag keeps the
 * handlers from being attached twice.
 */
using System;
using System.Collections.Generic;
using ZENVEREN.ConfigEPTE;
using DataTransfer.Classes.Global;
using ZENVEREN.ConfigEPTE.Messages;
using ZENVEREN.ConfigEPTE.Readers;

namespace ZENVEREN.Classes.Readers {
	/// <summary>
	/// trieda, ktorá riadi behy snímačov
	/// </summary>
	public class ReaderManager {
		/// <summary>
		/// Start() and Stop() dereference this, so they need an instance built with the Manager
		/// constructor.
		/// </summary>
		private ZENVEREN.Classes.Manager.Manager manager;
		/// <summary>
		/// Static, so a single value is shared by all ReaderManager instances and is exposed
		/// through ActiveReader.
		/// </summary>
		private static ZENVEREN.ConfigEPTE.Readers.IReader activeReader;

		/// <summary>
		/// konštruktor bez parametrov
		/// </summary>
		public ReaderManager() { }
		
		/// <summary>
		/// konštruktor s parametrom
		/// </summary>
		/// <param name="man">Manager z triedy EPTE.Classes.Manager.Manager</param>
		public ReaderManager(ZENVEREN.Classes.Manager.Manager man) {
			manager = man;
		}
		#region public event
		/// <summary>
		/// Raised synchronously from reader_ReadCode with the reader's own event args.
		/// reader_ReadCode reads SubscribeResult from those same args after the handlers return, so
		/// what a handler sets there decides whether a transfer follows.
		/// </summary>
		public event ReadHandler ReaderManagerReadCodeEvent;
		#endregion public events

		#region private member
		private ZENVEREN.ConfigEPTE.Readers.ReaderCollection readerCollection = new ZENVEREN.ConfigEPTE.Readers.ReaderCollection();
		#endregion private member

		#region public property
		/// <summary>
		/// pole, v ktorom sú uložené jednotlivé čítačky
		/// </summary>
		public ZENVEREN.ConfigEPTE.Readers.ReaderCollection ReaderCollection {
			get { return readerCollection; }
			set { readerCollection = value; }
		}

		public static IReader ActiveReader {
			get { return ReaderManager.activeReader; }
			set { ReaderManager.activeReader = value; }
		}
		#endregion public property

		#region public method
		/// <summary>
		/// spustí snímače z poľa EPTE.Classes.ReaderManager.readerCollection
		/// </summary>
		public void Start() {
			// Clears earlier load-reader messages first, so ShowErrorMessages at the end shows
			// only failures from this run.
			manager.MMan.messageCollection.DeleteMessages(ErrorType.LoadReader);
			foreach (IReader r in readerCollection) {
				// A reader that throws is traced and reported, and the loop goes on to start the
				// remaining readers.
				try {
					Start(r);
				}
				catch (Exception e) {
					ZENVEREN.Classes.Manager.Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, e);
					manager.MMan.messageCollection.AddMessage(new Message("Nepodarilo sa pripojiť snímač. Typ: " + r.ReaderType.ToString() + " Meno: " + r.Name, System.Diagnostics.TraceEventType.Error, ErrorType.LoadReader, e));
				}
			}
			manager.MMan.ShowErrorMessages();
		}

		/// <summary>
		/// spustí snímač
		/// </summary>
		/// <param name="reader">objekt, ktorý predstavuje čítačku v triede EPTE.Classes.ReaderManager</param>
		public void Start(IReader reader) {
			// reader.Start() runs on every call, but handlers are attached only while Started is
			// false, so a second Start on the same reader does not subscribe them twice.
			reader.Start();
			if (!reader.Started) {
                reader.ReadCodeEvent += new ReadHandler(reader_ReadCode);
                reader.ReadEventFail += new ReadFailHandler(reader_ReadEventFail);
                reader.Started = true;
			}
		}

        void reader_ReadEventFail(object sender, ReadCodeFailEventArgs e) {
            ZENVEREN.Classes.Manager.Manager.MainWindow.ShowText(e.Exception.Message, System.Diagnostics.TraceEventType.Warning);
			// Each character of the failed code becomes its numeric char code for the trace. For
			// example, code "A1" gives 65 and 49 and the string "(65)(49)", which makes
			// non-printing characters visible in the log.
			int[] character = Array.ConvertAll(e.Code.ToCharArray(), new Converter<char, int>(Convert.ToInt32));
			string characters = "";
			for (int i = 0; i < character.Length; i++) {
				characters += "(" + character[i].ToString() + ")";
			}
            ZENVEREN.Classes.Manager.Manager.MainWindow.PlaySound( ConfigEPTE.SoundType.ReadingError);
            ZENVEREN.Classes.Manager.Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, e.Exception, e.Code, characters, e.Reader.Name);
        }

		/// <summary>
		/// udalosť čítačky, ktorá sa vykoná po prečítaní čiarového kódu
		/// </summary>
		/// <param name="sender">odosielajúci objekt</param>
		/// <param name="e">parameter udalosti</param>
		private void reader_ReadCode(object sender, ReadCodeEventArgs e) {
			Classes.Midelin.GlobalMidelin.EventStopwatch.AddEvent("Reader {0} subscribe code {1}", e.Reader.Name, e.Code);
			// With no subscriber nothing further happens, and no transfer runs even for a known
			// card.
			if (ReaderManagerReadCodeEvent != null) {

				ReaderManagerReadCodeEvent(sender, e);
				// Only a result other than SubscribeFailed leads on to the reader's configured
				// tasks and activities.
				if (e != null && e.SubscribeResult != DataTransfer.Classes.Data.SubscribeCodeOperationResultType.SubscribeFailed) {
					ZENVEREN.ConfigEPTE.Readers.BaseReader reader = e.Reader as ZENVEREN.ConfigEPTE.Readers.BaseReader;
					if (reader != null) {
						List<string> activities = null;
						List<string> tasks = null;
						// Known cards use the reader's Activities and Tasks settings, and unknown
						// cards use ActivitiesUnknown and TasksUnknown. Each setting is split into
						// a list by GlobalClass.SplitToString.
						if (e.SubscribeResult == DataTransfer.Classes.Data.SubscribeCodeOperationResultType.SubscribeKnownCard) {
							activities = GlobalClass.SplitToString(reader.Activities);
							tasks = GlobalClass.SplitToString(reader.Tasks);
						}
						else if (e.SubscribeResult == DataTransfer.Classes.Data.SubscribeCodeOperationResultType.SubscribeUnknownCard) {
							activities = GlobalClass.SplitToString(reader.ActivitiesUnknown);
							tasks = GlobalClass.SplitToString(reader.TasksUnknown);
						}
						// A transfer runs only when at least one of the two lists has entries.
						if (activities.Count > 0 || tasks.Count > 0) {
							try {
								DataTransfer.Classes.Transfer transfer = new DataTransfer.Classes.Transfer();
								transfer.TransferData(tasks, activities);
							}
							catch (Exception ex) {
								// A failing transfer is traced and added as an OnCodeSubscribe
								// message through the static MManS. ShowErrorMessages then runs
								// whether or not the transfer failed.
								Manager.Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, ex);
								Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri odsnímaní karty nastala neočakávaná chyba (" + ex.Message + ").", System.Diagnostics.TraceEventType.Error, ErrorType.OnCodeSubscribe, ex));
							}
							Manager.Manager.MManS.ShowErrorMessages();
						}
					}
				}
			}
		}

		/// <summary>
		/// zastaví snímače
		/// </summary>
		public void Stop() {
			// Clears earlier stop-reader messages. Unlike Start, no ShowErrorMessages call
			// follows, so stop failures are only collected.
			manager.MMan.messageCollection.DeleteMessages(ErrorType.StopReader);
			foreach (IReader r in readerCollection) {
				try {
					Stop(r);
				}
				catch (Exception e) {
					ZENVEREN.Classes.Manager.Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, e);
					manager.MMan.messageCollection.AddMessage(new Message("Nepodarilo sa vypnúť snímač. Typ: " + r.ReaderType.ToString() + " Meno: " + r.Name, System.Diagnostics.TraceEventType.Error, ErrorType.StopReader, e));
				}
			}
		}

		/// <summary>
		/// zastaví snímač
		/// </summary>
		/// <param name="reader">objekt, ktorý predstavuje čítačku</param>
		public void Stop(IReader reader) {
			// Mirrors Start(IReader): the device is stopped on every call, but handlers are
			// removed and Started is cleared only if the reader was marked started. Removing a
			// newly created delegate works because delegates with the same target and method
			// compare equal.
			reader.Stop();
			if (reader.Started) {
                reader.ReadCodeEvent -= new ReadHandler(reader_ReadCode);
                reader.ReadEventFail -= new ReadFailHandler(reader_ReadEventFail);
				reader.Started = false;
			}
		}
		#endregion public method
	}
}
