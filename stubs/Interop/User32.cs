// Stand-in for the missing TelriRo library: the few user32.dll calls the controls make. On Windows
// they go to user32.dll; elsewhere (Mono) a window DC is a Graphics of the control, which
// Graphics.FromHdc accepts, and SendMessage has no Win32 window to reach, so it does nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TelriRo.Interop
{
    public static class User32
    {
        private static readonly bool s_windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
        private static readonly Dictionary<IntPtr, Graphics> s_deviceContexts = new Dictionary<IntPtr, Graphics>();
        private static Bitmap s_scratch;

        // Off Windows: an HDC for drawing on the control's window (client area under Mono), or on a
        // 1x1 scratch bitmap if no live control has that handle. Never IntPtr.Zero; free it with ReleaseDC.
        public static IntPtr GetWindowDC(IntPtr hWnd)
        {
            if (s_windows)
                return NativeGetWindowDC(hWnd);

            Graphics graphics = null;
            try
            {
                Control control = Control.FromHandle(hWnd);
                if (control != null && control.IsHandleCreated && !control.IsDisposed)
                    graphics = control.CreateGraphics();
            }
            catch (Exception)
            {
                graphics = null;
            }

            lock (s_deviceContexts)
            {
                if (graphics == null)
                {
                    if (s_scratch == null)
                        s_scratch = new Bitmap(1, 1);
                    graphics = Graphics.FromImage(s_scratch);
                }

                IntPtr hDC = graphics.GetHdc();
                s_deviceContexts[hDC] = graphics;
                return hDC;
            }
        }

        // Off Windows: frees an HDC from GetWindowDC; returns 1 if it was one, else 0.
        public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
        {
            if (s_windows)
                return NativeReleaseDC(hWnd, hDC);

            Graphics graphics;
            lock (s_deviceContexts)
            {
                if (!s_deviceContexts.TryGetValue(hDC, out graphics))
                    return 0;
                s_deviceContexts.Remove(hDC);
            }

            graphics.ReleaseHdc(hDC);
            graphics.Dispose();
            return 1;
        }

        // Off Windows: returns IntPtr.Zero (not handled) without sending anything.
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, int lParam)
        {
            if (s_windows)
                return NativeSendMessage(hWnd, msg, wParam, new IntPtr(lParam));

            return IntPtr.Zero;
        }

        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        private static extern IntPtr NativeGetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int NativeReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
