/*
 * A WPF Popup that, each time it opens, finds the native window hosting its content and moves it
 * out of the topmost band with SetWindowPos. The popup keeps its size and position, and it does
 * not take focus.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Interop;

namespace BlueDataPushClient.Utilities
{
    /// <summary>
    /// A Popup that stays above its own window only, not above every other program
    /// </summary>
    public class PopupNonTopmost : Popup
    {
        private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        private const uint SWP_NOSIZE = 0x0001, SWP_NOMOVE = 0x0002, SWP_NOACTIVATE = 0x0010;

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            // The call is skipped when there is no content or the content is not hosted in an
            // HwndSource.
            if (Child != null && PresentationSource.FromVisual(Child) is HwndSource source)
            {
                SetWindowPos(source.Handle, HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
            }
        }

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
    }
}
