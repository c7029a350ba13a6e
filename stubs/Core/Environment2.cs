// Stand-in for the missing TelriRo library: environment facts (OS version check, Mono X11 menu
// switch) and the Win32 message numbers the controls use.
using System;

namespace TelriRo
{
    public static class Environment2
    {
        private static bool s_monoMacForceX11 = false;

        // When true, controls build classic ContextMenu/MenuItem menus instead of ContextMenuStrip.
        public static bool MonoMacForceX11
        {
            get { return s_monoMacForceX11; }
            set { s_monoMacForceX11 = value; }
        }

        // True only on Windows NT 6.1 (Windows 7) or later; false on Linux and macOS.
        public static bool IsWindows7OrLater
        {
            get
            {
                OperatingSystem os = Environment.OSVersion;
                return os.Platform == PlatformID.Win32NT && os.Version >= new Version(6, 1);
            }
        }
    }

    // Win32 constants, grouped as the callers name them (api.common.LVM_GETHEADER).
    public static class api
    {
        public static class common
        {
            // LVM_FIRST (0x1000) + 31: asks a list view for its header control.
            public const int LVM_GETHEADER = 0x101F;
        }
    }

    public static class WindowsAPI
    {
        public const int WM_PAINT = 0x000F;
    }
}
