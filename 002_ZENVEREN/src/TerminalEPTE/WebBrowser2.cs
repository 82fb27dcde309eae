/*
 * Adds a NavigateError event to the Windows Forms WebBrowser. When the control creates its event
 * sink, this class also connects a private helper to the ActiveX browser's DWebBrowserEvents2
 * connection point. The browser then calls the helper's NavigateError. The helper wraps the
 * arguments, raises the event on the owning control and copies the handler's Cancel value back to
 * the browser. DetachSink disconnects the helper before the base sink is removed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZENVEREN.TerminalEPTE
{
    /// <summary>
    /// Chyba navigácie webového prehliadača (HTTP stav, napr. 403, 405, 500).
    /// </summary>
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel)
        {
            Url = url;
            Frame = frame;
            StatusCode = statusCode;
            Cancel = cancel;
        }

        public string Url { get; private set; }
        public string Frame { get; private set; }
        public int StatusCode { get; private set; }
        /// <summary>
        /// Cancel is the only settable property, so a handler can ask the browser to cancel. The
        /// helper copies it back through the ref parameter.
        /// </summary>
        public bool Cancel { get; set; }
    }

    public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);

    /// <summary>
    /// WebBrowser, ktorý hlási chyby navigácie (udalosť NavigateError prehliadača IE,
    /// DWebBrowserEvents2).
    /// </summary>
    public class WebBrowser2 : WebBrowser
    {
        private AxHost.ConnectionPointCookie cookie;
        private WebBrowser2EventHelper helper;

        public event WebBrowserNavigateErrorEventHandler NavigateError;

        protected override void CreateSink()
        {
            base.CreateSink();
            helper = new WebBrowser2EventHelper(this);
            // The ConnectionPointCookie connects the helper to the ActiveX instance. Keeping the
            // cookie lets DetachSink disconnect it later.
            cookie = new AxHost.ConnectionPointCookie(this.ActiveXInstance, helper, typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (cookie != null)
            {
                cookie.Disconnect();
                cookie = null;
            }
            base.DetachSink();
        }

        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            if (NavigateError != null)
                NavigateError(this, e);
        }

        /// <summary>
        /// StandardOleMarshalObject makes COM calls from the browser go through standard marshaling
        /// to the thread that created the helper, instead of being handled free-threaded.
        /// </summary>
        private class WebBrowser2EventHelper : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly WebBrowser2 parent;

            public WebBrowser2EventHelper(WebBrowser2 parent)
            {
                this.parent = parent;
            }

            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
            {
                // The casts require url and frame to arrive as strings and statusCode as a boxed
                // int. Any other type throws at this point.
                WebBrowserNavigateErrorEventArgs e = new WebBrowserNavigateErrorEventArgs((string)url, (string)frame, (int)statusCode, cancel);
                parent.OnNavigateError(e);
                cancel = e.Cancel;
            }
        }

        /// <summary>
        /// A dispatch-only interface that declares just the one event method this class handles.
        /// The browser calls it by its DispId.
        /// </summary>
        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
        private interface DWebBrowserEvents2
        {
            [DispId(271)]
            void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object url, [In] ref object frame, [In] ref object statusCode, [In, Out] ref bool cancel);
        }
    }
}
