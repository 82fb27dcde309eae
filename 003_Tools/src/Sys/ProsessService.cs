using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Tools.Sys
{
    /// <summary>
    /// Práca s bežiacimi procesmi: nájde inú inštanciu programu a prenesie ju do popredia.
    /// Prenesenie do popredia volá user32 a funguje len vo Windows.
    /// </summary>
    public static class ProsessService
    {
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Iný bežiaci proces toho istého programu (rovnaké meno procesu), alebo null.
        /// </summary>
        public static Process GetEqualProcess(Process process)
        {
            foreach (Process other in Process.GetProcessesByName(process.ProcessName))
            {
                if (other.Id != process.Id)
                    return other;
            }
            return null;
        }

        /// <summary>
        /// Prenesie okno procesu do popredia. Vráti true, ak proces existuje.
        /// </summary>
        public static bool FocusRunningProcess(Process process)
        {
            if (process == null)
                return false;
            try
            {
                IntPtr handle = process.MainWindowHandle;
                if (handle != IntPtr.Zero)
                {
                    ShowWindowAsync(handle, SW_RESTORE);
                    SetForegroundWindow(handle);
                }
            }
            catch (Exception ex)
            {
                TraceS.Trace.TraceData(TraceEventType.Warning, 0, ex);
            }
            return true;
        }
    }
}
