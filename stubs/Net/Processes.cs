// Stand-in for the missing TelriRo library: Process2.OpenLink opens a URL or file with the
// desktop's opener (xdg-open on Linux, open on macOS, shell execute on Windows).
using System;
using System.Diagnostics;
using System.IO;

namespace TelriRo.Processes
{
    public static class Process2
    {
        // Starts the opener and returns without waiting; throws if it cannot be started.
        public static void OpenLink(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                throw new ArgumentException("No link to open.", "link");
            }
            ProcessStartInfo info;
            PlatformID platform = Environment.OSVersion.Platform;
            if (platform != PlatformID.Unix && platform != PlatformID.MacOSX)
            {
                info = new ProcessStartInfo(link);
                info.UseShellExecute = true;
            }
            else
            {
                bool mac = platform == PlatformID.MacOSX || Directory.Exists("/System/Library/CoreServices");
                // Double quotes with \ escaping keep the link a single argument under Mono's shell-style parsing.
                string argument = "\"" + link.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                info = new ProcessStartInfo(mac ? "open" : "xdg-open", argument);
                info.UseShellExecute = false;
            }
            using (Process process = Process.Start(info))
            {
            }
        }
    }
}
