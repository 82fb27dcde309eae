using System;

namespace Tools.Windows.Forms
{
    /// <summary>
    /// Správy okien, ktoré spracúva <see cref="PropertyGrid"/>.
    /// </summary>
    public enum Msgs
    {
        WM_LBUTTONUP = 0x0202,
        WM_RBUTTONUP = 0x0205
    }
}
