/*
 * Registers a system-wide keyboard shortcut through user32 and raises a static event when it is
 * pressed. RegisterHotkey creates a hidden native window if needed, turns the Keys modifier bits
 * into RegisterHotKey flags and registers under a new id. The system then sends WM_HOTKEY to that
 * window, and WndProc raises HotKeyPressed only for this instance's id. The event is static, so
 * one handler hears every instance, and the sender tells them apart. UnregisterHotKey releases the
 * id and does nothing when no registration succeeded.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Tools.Sys
{
    /// <summary>
    /// Globálna klávesová skratka (user32 RegisterHotKey). Mimo Windows sa registrácia nepodarí.
    /// </summary>
    public class HotKey : NativeWindow
    {
        private const int WM_HOTKEY = 0x0312;
        private const int MOD_ALT = 0x1, MOD_CONTROL = 0x2, MOD_SHIFT = 0x4;
        /// <summary>
        /// Shared by all instances so that each registration gets an id no other instance uses.
        /// </summary>
        private static int lastId = 0;
        private int id;
        private Keys shortcut = Keys.None;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>Parametre stlačenia skratky.</summary>
        public class HotKeyPressedEventArgs : EventArgs
        {
            public HotKeyPressedEventArgs(Keys shortcut)
            {
                Shortcut = shortcut;
            }

            public Keys Shortcut { get; private set; }
        }

        /// <summary>Stlačenie ktorejkoľvek registrovanej skratky.</summary>
        public static event EventHandler<HotKeyPressedEventArgs> HotKeyPressed;

        /// <summary>
        /// Zaregistruje skratku (kláves s modifikátormi). Vráti false, ak sa to nepodarí.
        /// </summary>
        public bool RegisterHotkey(Keys shortcut)
        {
            try
            {
                if (Handle == IntPtr.Zero)
                    CreateHandle(new CreateParams());
                // For example, Ctrl+Shift+F5 gives MOD_CONTROL plus MOD_SHIFT, which is 6, and
                // masking with Keys.KeyCode leaves only F5's key code for vk.
                int modifiers = ((shortcut & Keys.Alt) != 0 ? MOD_ALT : 0) | ((shortcut & Keys.Control) != 0 ? MOD_CONTROL : 0) | ((shortcut & Keys.Shift) != 0 ? MOD_SHIFT : 0);
                id = ++lastId;
                if (!RegisterHotKey(Handle, id, modifiers, (int)(shortcut & Keys.KeyCode)))
                    return false;
                // shortcut is set only after success, so after a failure UnregisterHotKey treats
                // the instance as unregistered.
                this.shortcut = shortcut;
                return true;
            }
            catch (Exception ex)
            {
                // Failures such as an unavailable user32 are traced and reported as false instead
                // of thrown.
                TraceS.Trace.TraceData(TraceEventType.Warning, 0, ex);
                return false;
            }
        }

        /// <summary>Zruší registráciu skratky.</summary>
        public void UnregisterHotKey()
        {
            // Keys.None means nothing is registered.
            if (shortcut == Keys.None)
                return;
            try
            {
                UnregisterHotKey(Handle, id);
            }
            catch (Exception ex)
            {
                TraceS.Trace.TraceData(TraceEventType.Warning, 0, ex);
            }
            // Reset even when the call threw, so a second call does nothing.
            shortcut = Keys.None;
        }

        protected override void WndProc(ref Message m)
        {
            // Only WM_HOTKEY carrying this instance's id raises the event; all messages still go
            // on to base.WndProc.
            if (m.Msg == WM_HOTKEY && m.WParam.ToInt32() == id && HotKeyPressed != null)
                HotKeyPressed(this, new HotKeyPressedEventArgs(shortcut));
            base.WndProc(ref m);
        }
    }
}
