/*
 * Tracks the state of a long-running operation (maximum, value, text, log and infinite mode) and
 * mirrors it into a progress form that is shown modally on its own thread. Callers start with
 * StartProgress, change state through the setters, open and close nested ranges with
 * InnerProgressStart and InnerProgressStop, and poll for cancellation with
 * CheckReguestToCloseAndThrowException. StopProgress closes the run. Each state change raises an
 * event in one of two ways: directly on the caller's thread, or, when RunEventsInSameThread is
 * false, through a locked queue drained by a single worker thread. That worker collapses runs of
 * repeated value, maximum, text and refresh notifications. One shared instance is reachable
 * statically, and GetNewProgress creates independent instances.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace Tools.Windows.Forms
{
    public class InnerProgress2
    {
        /// <summary>
        /// Shared default instance behind the static Progress property; the setter lets callers
        /// swap it, and code still holding the old reference keeps using the old instance.
        /// </summary>
        private static InnerProgress2 progress = new InnerProgress2();
        /// <summary>
        /// Internal constructor: outside the assembly, new instances come only from the static
        /// Progress property or from GetNewProgress.
        /// </summary>
        internal InnerProgress2() { }

        /// <summary>
        /// Instance method, so a caller needs an existing instance (for example Progress) to obtain
        /// an independent one with its own form, event queue and inner-range collection.
        /// </summary>
        public InnerProgress2 GetNewProgress()
        {
            return new InnerProgress2();
        }

        public static InnerProgress2 Progress
        {
            get { return InnerProgress2.progress; }
            set { InnerProgress2.progress = value; }
        }

        /// <summary>
        /// Thread created anew by each StartProgress call to run ShowProgressFormThr;
        /// StopProgress(true) aborts it.
        /// </summary>
        private Thread thr;

        internal Thread ProgressThread
        {
            get { return thr; }
            set { thr = value; }
        }

        /// <summary>
        /// Form that the setters update whenever ShowProgressForm is true; StopProgress replaces it
        /// after closing it, and ShowProgressFormThr replaces it if it is already disposed.
        /// </summary>
        internal InnerProgressForm2 frmProgress = new InnerProgressForm2();

        public InnerProgressForm2 ProgressForm
        {
            get { return frmProgress; }
            set { frmProgress = value; }
        }

        /// <summary>
        /// Applied to the form only when FormStartPosition is Manual; otherwise the form places
        /// itself.
        /// </summary>
        private Point formLocation = new Point(359, 122);

        public Point FormLocation
        {
            get { return formLocation; }
            set { formLocation = value; }
        }

        private FormStartPosition formStartPosition = FormStartPosition.CenterScreen;

        public FormStartPosition FormStartPosition
        {
            get { return formStartPosition; }
            set { formStartPosition = value; }
        }


        /// <summary>
        /// Cancellation flag read by CheckReguestToCloseAndThrowException; set by callers or from
        /// the ReadRequestToClose handler's return value, and reset to false by StopProgress.
        /// </summary>
        private bool progressRequestToClose = false;
        public bool ProgressRequestToClose
        {
            get { return progressRequestToClose; }
            set { progressRequestToClose = value; }
        }


        /// <summary>
        /// When false, setters still store state and raise events but never touch frmProgress, and
        /// StartProgress neither shows nor waits for the form; each StartProgress call overwrites
        /// it.
        /// </summary>
        bool showProgressForm = true;
        public bool ShowProgressForm
        {
            get { return showProgressForm; }
            set { showProgressForm = value; }
        }


        /// <summary>
        /// startuje progres v novom threde, pricom sa spusti progress form                    
        /// </summary>
        public void StartProgress()
        {
            StartProgress(true);
        }

        /// <summary>
        /// startuje progres v novom threde
        /// </summary>
        public void StartProgress(bool activateForm)
        {
            StartProgress(true, true);
        }

        /// <summary>
        /// startuje progres v novom threde
        /// </summary>
        /// <param name="showProgressForm">ukazuje ci v novom threde ma spustiť progress form</param>
        public void StartProgress(bool activateForm, bool showProgressForm)
        {
            try
            {
                // Discards notifications still pending from a previous run so the new run's
                // handlers do not receive them.
                lock (ProrgressThreadDataQueue)
                    ProrgressThreadDataQueue.Clear();
                this.ShowProgressForm = showProgressForm;

                // A second start while the form is alive and shown returns early, without creating
                // a thread or raising StartProgressEvent.
                if (this.ShowProgressForm && this.frmProgress.IsAlive && this.frmProgress.IsShowed)
                {
                    InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToShortTimeString() + " Vlakno sa pokusilo zobrazit progres, ktory uz bol zobrazeny.");
                    return;
                }

                // Set before the form thread starts so ShowProgressFormThr reads the current
                // flags.
                this.frmProgress.RequestCloseByLoad = false;
                this.frmProgress.ActivateForm = activateForm;

                // Showing the form modally on a dedicated thread leaves the calling thread free to
                // do the work and update progress; the thread is started even when
                // ShowProgressForm is false, and then it only raises BeforeShowProgress.
                thr = new Thread(new ThreadStart(ShowProgressFormThr));
                thr.Start();

                if (this.ShowProgressForm)
                {
                    // Polls until the form reports IsAlive: i reaches 7 after seven 100 ms sleeps,
                    // so the wait gives up after about 700 ms, traces a warning and continues with
                    // the start anyway.
                    int i = 0;
                    while (!this.frmProgress.IsAlive)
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
                // Raised after the wait, so handlers normally see a live form; in queued mode the
                // handler runs on the worker thread.
                this.OnStartProgress(new InnerProgress2.StartProgressEventArgs() { InnerProgress = this });
            }
            catch (Exception ex)
            {
                // Failures are only traced; the caller gets no exception and no return value
                // telling it the start failed.
                InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
            }
        }

        #region StartProgressEvent

        public delegate void StartProgressHandler(object sender, StartProgressEventArgs e);
        public class StartProgressEventArgs { public InnerProgress2 InnerProgress { get; set; } }

        /// <summary>
        /// Every On* method in this class follows this scheme: nothing happens without subscribers;
        /// if RunEventsInSameThread is false, the args are enqueued under the queue lock and the
        /// worker is started when idle; otherwise the handler runs synchronously on the caller's
        /// thread.
        /// </summary>
        public void OnStartProgress(StartProgressEventArgs e)
        {
            if (StartProgressEvent != null)
                if (!RunEventsInSameThread)
                {
                    lock (ProrgressThreadDataQueue)
                        ProrgressThreadDataQueue.Enqueue(new ProrgressThreadData() { StartProgressEventArgs = e });
                    RunProgressThreadEvent();
                }
                else
                    StartProgressEvent(this, e);
        }

        public event StartProgressHandler StartProgressEvent;

        #endregion

        #region StopProgressEvent

        public delegate void StopProgressHandler(object sender, StopProgressEventArgs e);
        public class StopProgressEventArgs { public InnerProgress2 InnerProgress { get; set; } }

        public void OnStopProgress(StopProgressEventArgs e)
        {
            if (StopProgressEvent != null)
                if (!RunEventsInSameThread)
                {
                    lock (ProrgressThreadDataQueue)
                        ProrgressThreadDataQueue.Enqueue(new ProrgressThreadData() { StopProgressEventArgs = e });
                    RunProgressThreadEvent();
                }
                else
                    StopProgressEvent(this, e);
        }

        public event StopProgressHandler StopProgressEvent;

        #endregion

        #region StopProgress()

        /// <summary>
        /// Closes the form without aborting the form thread; closing ends ShowDialog, which lets
        /// that thread return on its own.
        /// </summary>
        public void StopProgress()
        {
            StopProgress(false);
        }

        public void StopProgress(bool abortThread)
        {
            try
            {
                // More than one entry in the inner-range collection blocks the stop, and the
                // warning names the last entry. The return still passes through finally, so
                // StopProgressEvent fires even though nothing was stopped.
                if (this.InnerProgressValueCollection.Count > 1)
                {
                    InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToString("HH:mm:ss.ffffff ") + "Cannot stop inner progress - It is in inner progress '" + this.InnerProgressValueCollection[this.InnerProgressValueCollection.Count - 1].Name + "'.");
                    return;
                }

                if (ShowProgressForm)
                    frmProgress.Close();

                if (abortThread)
                    thr.Abort();

                // A fresh form so the next StartProgress has an undisposed instance to show.
                if (ShowProgressForm)
                    frmProgress = new InnerProgressForm2();

                // Cleared so the next run does not begin already cancelled.
                this.ProgressRequestToClose = false;
            }
            catch (Exception ex)
            {
                InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
            }
            finally
            {
                // In finally, so stop listeners are notified on success, refusal and failure
                // alike.
                this.OnStopProgress(new InnerProgress2.StopProgressEventArgs() { InnerProgress = this });
            }
        }

        #endregion

        /// <summary>
        /// Body of thr: ShowDialog blocks this thread until the form closes, so the thread lives
        /// exactly as long as the dialog.
        /// </summary>
        private void ShowProgressFormThr()
        {
            try
            {
                if (ShowProgressForm && frmProgress.IsDisposed)
                    frmProgress = new InnerProgressForm2();

                // Raised directly on the form thread with a null sender, bypassing the event
                // queue, before the form is shown.
                if (BeforeShowProgress != null)
                    BeforeShowProgress(null, EventArgs.Empty);

                if (ShowProgressForm)
                {
                    frmProgress.StartPosition = FormStartPosition;
                    // Location is assigned before ShowDialog and only for the Manual start
                    // position.
                    if (FormStartPosition == FormStartPosition.Manual)
                        frmProgress.Location = FormLocation;
                    if (frmProgress.ActivateForm)
                        frmProgress.ShowDialog();
                    else
                        frmProgress.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
            }
        }

        #region BeforeShowProgress Event

        public event EventHandler BeforeShowProgress;

        #endregion


        /// <summary>
        /// Refreshes ProgressRequestToClose from ReadRequestToClose, then throws
        /// ProgressCloseException when the flag is set, so work loops can call this at checkpoints.
        /// In queued mode the handler runs later on the worker thread, so this call sees the flag
        /// left by an earlier dispatch, not the answer just requested.
        /// </summary>
        public void CheckReguestToCloseAndThrowException()
        {
            OnReadRequestToClose(new ReadRequestToCloseEventArgs() { InnerProgress = this });

            if (ProgressRequestToClose)
                throw new ProgressCloseException("Prerušenie užívateľom.");
        }

        private bool requestCloseByLoad;

        internal bool RequestCloseByLoad
        {
            get { return requestCloseByLoad; }
            set { requestCloseByLoad = value; }
        }

        /// <summary>
        /// List of nested ranges; InnerProgressStart appends, InnerProgressStop removes the last
        /// entry, and StopProgress treats the last entry as the innermost. The value and maximum
        /// setters go through it whenever it is not null.
        /// </summary>
        internal InnerProgressValueCollection InnerProgressValueCollection
        {
            get { return innnerProgressValueCollection; }
            set { innnerProgressValueCollection = value; }
        }

        /// <summary>
        /// Replaced with a fresh collection by ProgressReset.
        /// </summary>
        InnerProgressValueCollection innnerProgressValueCollection = new InnerProgressValueCollection("InnerProgress2 - init property");

        /// <summary>
        /// Opens a nested range from startNo to endNo under name by appending it to the collection;
        /// pair each call with InnerProgressStop, since StopProgress refuses while the collection
        /// holds more than one entry.
        /// </summary>
        public void InnerProgressStart(int startNo, int endNo, string name)
        {
            try
            {
                InnerProgressForm2.TraceS.TraceInformation("BeforeInnerProgressStart:  IPVC:{0},startNo:{1},endNo:{2},name:{3}, IPVCMax:{4}", this.InnerProgressValueCollection.Count, startNo, endNo, name, InnerProgressValueCollection.MaxValue);
                this.InnerProgressValueCollection.Add(startNo, endNo, name);
                InnerProgressForm2.TraceS.TraceInformation("AfterInnerProgressStart:  IPVC:{0},startNo:{1},endNo:{2},name:{3}, IPVCMax:{4}", this.InnerProgressValueCollection.Count, startNo, endNo, name, InnerProgressValueCollection.MaxValue);
            }
            catch (Exception ex)
            {
                InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
            }
        }

        /// <summary>
        /// Removes the most recently added range; any exception from RemoveLast is traced and
        /// swallowed.
        /// </summary>
        public void InnerProgressStop()
        {
            try
            {
                InnerProgressForm2.TraceS.TraceInformation("BeforeInnerProgressStop, IPVC: {0},IPVCMax:{1}:", this.InnerProgressValueCollection.Count, InnerProgressValueCollection.MaxValue);
                this.InnerProgressValueCollection.RemoveLast();
                InnerProgressForm2.TraceS.TraceInformation("AfterInnerProgressStop, IPVC: {0},IPVCMax:{1}:", this.InnerProgressValueCollection.Count, InnerProgressValueCollection.MaxValue);
            }
            catch (Exception ex)
            {
                InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
            }
        }

        /// <summary>
        /// While the collection is locked, the ProgressMaximum, ProgressValue and ProgressText
        /// setters drop new values with only a traced warning; InfiniteProgress and ProgressAddLog
        /// ignore the lock.
        /// </summary>
        public void InnerProgressLock()
        {
            try
            {
                this.InnerProgressValueCollection.Locked = true;
            }
            catch (Exception ex)
            {
                InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
            }
        }
        public void InnerProgressUnlock()
        {
            try
            {
                this.InnerProgressValueCollection.Locked = false;
            }
            catch (Exception ex)
            {
                InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
            }
        }
        /// <summary>
        /// Same flag as InnerProgressLock and InnerProgressUnlock; the getter returns false if
        /// reading it throws.
        /// </summary>
        public bool InnerProgressLocked
        {
            get
            {
                try
                {
                    return this.InnerProgressValueCollection.Locked;
                }
                catch (Exception ex)
                {
                    InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
                }
                return false;
            }
            set
            {
                try
                {
                    this.InnerProgressValueCollection.Locked = value;
                }
                catch (Exception ex)
                {
                    InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
                }
            }
        }


        /// <summary>
        /// Defaults to 100 until a setter runs; this is the value pushed to the form and used by
        /// ProgressValuePercent.
        /// </summary>
        private int progressMaximum = 100;

        public int ProgressMaximum
        {
            get { return progressMaximum; }
            set
            {
                try
                {
                    // The collection is null only briefly inside ProgressReset, where the
                    // requested value is stored directly.
                    if (this.InnerProgressValueCollection != null)
                    {
                        if (this.InnerProgressValueCollection.Locked)
                        {
                            InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToString("HH:mm:ss.ffffff ") + "Set inner progress maximum to " + value + ", but it is locked.");
                            return;
                        }
                        InnerProgressForm2.TraceS.TraceInformation("BeforeSetProgressMaximum, IPVC: {0}, max:{1},IPVCMax:{2}", this.InnerProgressValueCollection.Count, value, this.InnerProgressValueCollection.MaxValue);
                        // The stored and displayed maximum is the collection's
                        // MaximumProgressValue read before SetMaxValue(value) runs; the requested
                        // value itself goes only to the collection.
                        progressMaximum = InnerProgressValueCollection.MaximumProgressValue;
                        this.InnerProgressValueCollection.SetMaxValue(value);
                        InnerProgressForm2.TraceS.TraceInformation("AfterSetProgressMaximum, IPVC: {0}, max:{1},IPVCMax:{2}", this.InnerProgressValueCollection.Count, value, this.InnerProgressValueCollection.MaxValue);
                    }
                    else
                        progressMaximum = value;

                    // Reached only when not locked: the locked branch returns before either the
                    // event or the form update.
                    OnMaximumChanged(new InnerProgress2.MaximumChangedEventArgs() { InnerProgress = this });
                    if (ShowProgressForm)
                        frmProgress.ProgressMaximum = progressMaximum;
                }
                catch (Exception ex)
                {
                    InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
                }
            }
        }

        #region MaximumChanged Event

        public delegate void MaximumChangedHandler(object sender, MaximumChangedEventArgs e);
        public class MaximumChangedEventArgs { public InnerProgress2 InnerProgress { get; set; } }

        public void OnMaximumChanged(MaximumChangedEventArgs e)
        {
            if (MaximumChanged != null)
                if (!RunEventsInSameThread)
                {
                    lock (ProrgressThreadDataQueue)
                        ProrgressThreadDataQueue.Enqueue(new ProrgressThreadData() { MaximumChangedEventArgs = e });
                    RunProgressThreadEvent();
                }
                else
                    MaximumChanged(this, e);
        }

        public event MaximumChangedHandler MaximumChanged;

        #endregion

        /// <summary>
        /// Holds the collection's mapped result rather than the raw value passed by the caller;
        /// ProgressValuePercent and the form use it.
        /// </summary>
        int progressValue = 0;

        public int ProgressValue
        {
            get { return progressValue; }
            set
            {
                try
                {
                    if (this.InnerProgressValueCollection != null)
                    {
                        InnerProgressForm2.TraceS.TraceInformation("BeforeProgressValue: IPVC:{0},i:{1},IPVCMax:{2}", this.InnerProgressValueCollection.Count, value, this.InnerProgressValueCollection.MaxValue);
                        if (this.InnerProgressValueCollection.Locked)
                        { InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToString("HH:mm:ss.ffffff ") + "Set inner progress value to " + value + ", but it is locked."); return; }
                        // The getter afterwards returns what GetValue produced for value, not
                        // value itself.
                        progressValue = this.InnerProgressValueCollection.GetValue(value);
                    }
                    else
                        progressValue = 0;

                    OnValueChanged(new ValueChangedEventArgs() { InnerProgress = this });
                    if (ShowProgressForm)
                        frmProgress.SetProgressValue(progressValue, this.InnerProgressValueCollection);
                }
                catch (Exception ex)
                {
                    InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
                }
            }
        }

        /// <summary>
        /// True makes every event run synchronously on the thread that made the change; false, the
        /// default, routes events through the queue and worker thread.
        /// </summary>
        public bool RunEventsInSameThread { get; set; }

        /// <summary>
        /// Lets ReadRequestToClose alone run synchronously, so CheckReguestToCloseAndThrowException
        /// gets the handler's answer at once while other events stay queued.
        /// </summary>
        public bool RunReadRequestToCloseEventInSameThread { get; set; }
        
        #region ValueChange Event

        public delegate void ValueChangedHandler(object sender, ValueChangedEventArgs e);
        /// <summary>
        /// Args carry only the instance, so a queued handler reads the property values current when
        /// it runs, not those at the moment of the change; this is why collapsing repeated
        /// notifications loses nothing.
        /// </summary>
        public class ValueChangedEventArgs { public InnerProgress2 InnerProgress { get; set; } }

        public void OnValueChanged(ValueChangedEventArgs e)
        {
            if (ValueChanged != null)
                if (!RunEventsInSameThread)
                {
                    lock (ProrgressThreadDataQueue)
                        ProrgressThreadDataQueue.Enqueue(new ProrgressThreadData() { ValueChangedEventArgs = e });
                    RunProgressThreadEvent();
                }
                else
                    ValueChanged(this, e);
        }

        public event ValueChangedHandler ValueChanged;

        #endregion

        /// <summary>
        /// The check and the start both happen under the queue lock, so concurrent enqueuers start
        /// no second worker while thr2 is set.
        /// </summary>
        public void RunProgressThreadEvent()
        {
            lock (ProrgressThreadDataQueue)
                if (thr2 == null)
                {
                    thr2 = new Thread(new ThreadStart(DoProgressThreadEvent));
                    thr2.Start();
                }
        }

        /// <summary>
        /// The order of checks in ProrgressThreadData.Type decides the classification; None means
        /// no args were set.
        /// </summary>
        private enum ProrgressThreadDataType
        {
            None,
            LogAdded,
            MaximumChanged,
            ProgressRefresh,
            TextChanged,
            ValueChanged,
            InfiniteChanged,
            StopProgress,
            StartProgress,
            ReadRequestToClose
        }

        /// <summary>
        /// Worker thread draining the queue; null when idle, and both set and cleared under the
        /// queue lock.
        /// </summary>
        public Thread thr2;

        private Queue<ProrgressThreadData> prorgressThreadDataQueue;

        /// <summary>
        /// Created lazily on first access; this same object is the lock for every enqueue, drain
        /// step and worker start.
        /// </summary>
        private Queue<ProrgressThreadData> ProrgressThreadDataQueue
        {
            get 
            {
                if (prorgressThreadDataQueue == null)
                    prorgressThreadDataQueue = new Queue<ProrgressThreadData>();
                return prorgressThreadDataQueue;
            }
            set { prorgressThreadDataQueue = value; }
        }

        /// <summary>
        /// One queued notification; each On* method fills exactly one of these properties.
        /// </summary>
        private class ProrgressThreadData
        {
            public LogAddedEventArgs LogAddedEventArgs { get; set; }
            public MaximumChangedEventArgs MaximumChangedEventArgs { get; set; }
            public ProgressRefreshEventArgs ProgressRefreshEventArgs { get; set; }
            public TextChangedEventArgs TextChangedEventArgs { get; set; }
            public ValueChangedEventArgs ValueChangedEventArgs { get; set; }
            public InfiniteChangedEventArgs InfiniteChangedEventArgs { get; set; }
            public StartProgressEventArgs StartProgressEventArgs { get; set; }
            public StopProgressEventArgs StopProgressEventArgs { get; set; }
            public ReadRequestToCloseEventArgs ReadRequestToCloseEventArgs { get; set; }



            /// <summary>
            /// Returns the type of the first non-null args in the order below; with a single
            /// property set, that is the event it came from.
            /// </summary>
            public ProrgressThreadDataType Type
            {
                get 
                {
                    if (this.LogAddedEventArgs != null)
                        return ProrgressThreadDataType.LogAdded;
                    else if (this.MaximumChangedEventArgs != null)
                        return ProrgressThreadDataType.MaximumChanged;
                    else if (this.ProgressRefreshEventArgs != null)
                        return ProrgressThreadDataType.ProgressRefresh;
                    else if (this.TextChangedEventArgs != null)
                        return ProrgressThreadDataType.TextChanged;
                    else if (this.ValueChangedEventArgs != null)
                        return ProrgressThreadDataType.ValueChanged;
                    else if (this.InfiniteChangedEventArgs != null)
                        return ProrgressThreadDataType.InfiniteChanged;
                    else if (this.StopProgressEventArgs != null)
                        return ProrgressThreadDataType.StopProgress;
                    else if (this.StartProgressEventArgs != null)
                        return ProrgressThreadDataType.StartProgress;
                    else if (this.ReadRequestToCloseEventArgs != null)
                        return ProrgressThreadDataType.ReadRequestToClose;

                    return ProrgressThreadDataType.None;
                }
            }

        }

        /// <summary>
        /// Worker loop of thr2: entries are taken under the lock, but handlers are called outside
        /// it, so other threads can keep enqueuing while a handler runs.
        /// </summary>
        public void DoProgressThreadEvent()
        {
            try
            {

                // Types for which only the latest notification matters, because handlers read
                // current state from the instance.
                List<ProrgressThreadDataType> foldableTypes = new List<ProrgressThreadDataType>()
                {   ProrgressThreadDataType.MaximumChanged, 
                    ProrgressThreadDataType.ProgressRefresh,
                    ProrgressThreadDataType.TextChanged,
                    ProrgressThreadDataType.ValueChanged
                };

                while (ProrgressThreadDataQueue.Count > 0)
                {
                    try
                    {

                        ProrgressThreadData ptd;
                        lock (ProrgressThreadDataQueue)
                        {
                            ptd = ProrgressThreadDataQueue.Dequeue();

                            while (ProrgressThreadDataQueue.Count > 0)
                            {
                                // Only adjacent entries of the same foldable type merge. Example:
                                // ValueChanged, ValueChanged, ValueChanged, TextChanged,
                                // ValueChanged dispatches the third ValueChanged, then
                                // TextChanged, then the last ValueChanged; LogAdded,
                                // InfiniteChanged, StartProgress, StopProgress and
                                // ReadRequestToClose entries are never merged.
                                if (ProrgressThreadDataQueue.Peek().Type != ptd.Type || !foldableTypes.Contains(ptd.Type))
                                    break;

                                ptd = ProrgressThreadDataQueue.Dequeue();
                            }
                        }

                        switch (ptd.Type)
                        {
                            case ProrgressThreadDataType.LogAdded:          if (LogAdded != null) LogAdded(this, ptd.LogAddedEventArgs);                    break;
                            case ProrgressThreadDataType.MaximumChanged:    if (MaximumChanged != null) MaximumChanged(this, ptd.MaximumChangedEventArgs);  break;
                            case ProrgressThreadDataType.ProgressRefresh:   if (ProgressRefresh != null) ProgressRefresh(this, ptd.ProgressRefreshEventArgs); break;
                            case ProrgressThreadDataType.TextChanged:       if (TextChanged != null) TextChanged(this, ptd.TextChangedEventArgs);           break;
                            case ProrgressThreadDataType.ValueChanged:      if (ValueChanged != null) ValueChanged(this, ptd.ValueChangedEventArgs);        break;
                            case ProrgressThreadDataType.InfiniteChanged:   if (InfiniteChanged != null) InfiniteChanged(this, ptd.InfiniteChangedEventArgs);  break;
                            // The handler's return becomes the cancellation flag here, on the
                            // worker thread.
                            case ProrgressThreadDataType.ReadRequestToClose:if (ReadRequestToClose != null) this.ProgressRequestToClose = ReadRequestToClose(this, ptd.ReadRequestToCloseEventArgs); break;

                            case ProrgressThreadDataType.StartProgress:     if (StartProgressEvent != null) StartProgressEvent(this, ptd.StartProgressEventArgs);          break;
                            case ProrgressThreadDataType.StopProgress:      if (StopProgressEvent != null) StopProgressEvent(this, ptd.StopProgressEventArgs);              break;

                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing handler is traced, and the loop moves on to the next entry.
                        InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
                    }
                }
            }
            finally
            {
                // Runs even if the loop throws, so a failed drain does not leave thr2 set and
                // block every later RunProgressThreadEvent. An entry enqueued after the loop's
                // last check found thr2 still set, so a new worker is started for it here.
                lock (ProrgressThreadDataQueue)
                {
                    thr2 = null;
                    if (ProrgressThreadDataQueue.Count > 0)
                        RunProgressThreadEvent();
                }
            }
        }

        /// <summary>
        /// Decimal division avoids integer truncation: value 37 with maximum 200 gives 0.185 × 100
        /// = 18.5, cast to 18; a maximum of 0 returns 0 instead of dividing by zero.
        /// </summary>
        public int ProgressValuePercent
        {
            get
            {
                if (ProgressMaximum != 0)
                    return (int)(((decimal)ProgressValue / (decimal)ProgressMaximum) * 100);
                else
                    return 0;
            }
        }

        private string progressText;

        public string ProgressText
        {
            get { return progressText; }
            set
            {
                try
                {
                    // Both the trace and the lock check are skipped while the collection is null,
                    // which is the case inside ProgressReset.
                    if (this.InnerProgressValueCollection != null)
                        InnerProgressForm2.TraceS.TraceInformation("ProgressText: {0}, IPVC:{1} IPVCMax:{2}", value, this.InnerProgressValueCollection.Count, this.InnerProgressValueCollection.MaxValue);
                    if (this.InnerProgressValueCollection != null && this.InnerProgressValueCollection.Locked)
                    { InnerProgressForm2.TraceS.TraceWarning(DateTime.Now.ToString("HH:mm:ss.ffffff ") + "Set inner progress text to '" + value + "', but it is locked."); return; }
                    progressText = value;
                    OnTextChanged(new TextChangedEventArgs() { InnerProgress = this });
                    if (ShowProgressForm)
                        frmProgress.ProgressText = progressText;
                }
                catch (Exception ex)
                {
                    InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
                }
            }
        }

        #region TextChanged Event

        public delegate void TextChangedHandler(object sender, TextChangedEventArgs e);
        public class TextChangedEventArgs { public InnerProgress2 InnerProgress { get; set; } }

        public void OnTextChanged(TextChangedEventArgs e)
        {
            if (TextChanged != null)
                if (!RunEventsInSameThread)
                {
                    lock (ProrgressThreadDataQueue)
                        ProrgressThreadDataQueue.Enqueue(new ProrgressThreadData() { TextChangedEventArgs = e });
                    RunProgressThreadEvent();
                }
                else
                    TextChanged(this, e);
        }

        public event TextChangedHandler TextChanged;

        #endregion

        /// <summary>
        /// Order matters: nulling the collection first makes the three setters below skip the lock
        /// and the collection, so they store 0, 0 and an empty string even if the old collection
        /// was locked. A new unlocked collection is then installed and ProgressRefresh is raised.
        /// </summary>
        public void ProgressReset()
        {
            try
            {
                this.InnerProgressValueCollection = null;
                ProgressMaximum = 0;
                ProgressValue = 0;
                ProgressText = "";
                this.InnerProgressValueCollection = new InnerProgressValueCollection("ProgressReset");
                OnProgressRefresh(new ProgressRefreshEventArgs() { InnerProgress = this });
            }
            catch (Exception ex)
            {
                InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
            }
        }

        #region ProgressRefresh Event

        public delegate void ProgressRefreshHandler(object sender, ProgressRefreshEventArgs e);
        public class ProgressRefreshEventArgs { public InnerProgress2 InnerProgress { get; set; } }

        public void OnProgressRefresh(ProgressRefreshEventArgs e)
        {
            if (ProgressRefresh != null)
                if (!RunEventsInSameThread)
                {
                    lock (ProrgressThreadDataQueue)
                        ProrgressThreadDataQueue.Enqueue(new ProrgressThreadData() { ProgressRefreshEventArgs = e });
                    RunProgressThreadEvent();
                }
                else
                    ProgressRefresh(this, e);
        }

        public event ProgressRefreshHandler ProgressRefresh;

        #endregion

        /// <summary>
        /// Starts a new phase by setting maximum, then value 0, then text, each through its setter,
        /// so each honours the lock and raises its own event. The trace reads the collection first,
        /// so a null collection throws there and nothing is set.
        /// </summary>
        public void ProgressSet(int maximum, string text)
        {
            try
            {
                InnerProgressForm2.TraceS.TraceInformation("WillProgressSet: IPVC:{0},maximum:{1},text:{2}, IPVCMax: {3}", this.InnerProgressValueCollection.Count, maximum, text, InnerProgressValueCollection.MaxValue);
                ProgressMaximum = maximum;
                ProgressValue = 0;
                ProgressText = text;
            }
            catch (Exception ex)
            {
                InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
            }
        }

        private bool infiniteProgress = false;
        /// <summary>
        /// Has no lock check and no try/catch: exceptions from a synchronous handler or from the
        /// form reach the caller.
        /// </summary>
        public bool InfiniteProgress
        {
            get { return infiniteProgress; }
            set
            {
                infiniteProgress = value;
                OnInfiniteChanged(new InfiniteChangedEventArgs() { InnerProgress = this });
                if (ShowProgressForm)
                    frmProgress.ProgressSetInfinite(infiniteProgress);
            }
        }

        #region InfiniteChanged Event

        public delegate void InfiniteChangedHandler(object sender, InfiniteChangedEventArgs e);
        public class InfiniteChangedEventArgs { public InnerProgress2 InnerProgress { get; set; } }

        public void OnInfiniteChanged(InfiniteChangedEventArgs e)
        {
            if (InfiniteChanged != null)
                if (!RunEventsInSameThread)
                {
                    lock (ProrgressThreadDataQueue)
                        ProrgressThreadDataQueue.Enqueue(new ProrgressThreadData() { InfiniteChangedEventArgs = e });
                    RunProgressThreadEvent();
                }
                else
                    InfiniteChanged(this, e);
        }

        public event InfiniteChangedHandler InfiniteChanged;

        #endregion

        /// <summary>
        /// Prefixes the text with a timestamp, stores it in progressLog, raises LogAdded with the
        /// stamped text and appends it to the form.
        /// </summary>
        public void ProgressAddLog(string log)
        {
            try
            {
                string newLog = DateTime.Now.ToString("dd.MM.yy HH:mm:ss.fff: ") + log;
                progressLog.Insert(0, newLog);
                OnLogAdded(new LogAddedEventArgs() { InnerProgress = this, NewLog = newLog });
                if (ShowProgressForm)
                    frmProgress.ProgressAddLog(newLog);
            }
            catch (Exception ex)
            {
                InnerProgressForm2.TraceS.TraceError(DateTime.Now.ToString() + ": {0}", ex);
            }
        }

        /// <summary>
        /// Newest entry sits at index 0; neither ProgressReset nor StopProgress clears it.
        /// </summary>
        private List<string> progressLog = new List<string>();

        #region LogAdded Event

        public delegate void LogAddedHandler(object sender, LogAddedEventArgs e);
        public class LogAddedEventArgs 
        { 
            public InnerProgress2 InnerProgress { get; set; }
            public String NewLog { get; set; }
        }

        public void OnLogAdded(LogAddedEventArgs e)
        {
            if (LogAdded != null)
                if (!RunEventsInSameThread)
                {
                    lock (ProrgressThreadDataQueue)
                        ProrgressThreadDataQueue.Enqueue(new ProrgressThreadData() { LogAddedEventArgs = e });
                    RunProgressThreadEvent();
                }
                else
                    LogAdded(this, e);
        }

        public event LogAddedHandler LogAdded;

        #endregion

        #region ReadRequestToCloseEvent

        /// <summary>
        /// Unlike the other handlers this one returns bool, and the result becomes
        /// ProgressRequestToClose; with several subscribers, the multicast call yields the last
        /// invoked handler's return.
        /// </summary>
        public delegate bool ReadRequestToCloseHandler(object sender, ReadRequestToCloseEventArgs e);
        public class ReadRequestToCloseEventArgs { public InnerProgress2 InnerProgress { get; set; } }

        /// <summary>
        /// Queued only when both RunReadRequestToCloseEventInSameThread and RunEventsInSameThread
        /// are false; either flag makes the call synchronous, so the flag is updated before this
        /// method returns.
        /// </summary>
        public void OnReadRequestToClose(ReadRequestToCloseEventArgs e)
        {
            if (this.ReadRequestToClose != null)
                if (!RunReadRequestToCloseEventInSameThread && !RunEventsInSameThread)
                {
                    lock (ProrgressThreadDataQueue)
                        this.ProrgressThreadDataQueue.Enqueue(new ProrgressThreadData() { ReadRequestToCloseEventArgs = e });
                    RunProgressThreadEvent();
                }
                else
                    this.ProgressRequestToClose = this.ReadRequestToClose(this, e);
        }

        public event ReadRequestToCloseHandler ReadRequestToClose;

        #endregion

    }
}
