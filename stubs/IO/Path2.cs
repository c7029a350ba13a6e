// Stand-in for the missing TelriRo library: path helpers over System.IO.Path that also understand
// Windows UNC paths ("\\server\share", or "//server/share") on every OS.
using System;
using System.IO;

namespace TelriRo.IO
{
    public static class Path2
    {
        private static readonly bool s_windows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        public static string DirectorySeparatorString
        {
            get { return Path.DirectorySeparatorChar.ToString(); }
        }

        // Appends a separator unless there is one already (for UNC paths the one the path starts
        // with); null and "" are returned as is.
        public static string EnsureTrailingPathSeparator(string path)
        {
            if (String.IsNullOrEmpty(path))
                return path;

            bool unc = IsUnc(path);
            if (IsSeparator(path[path.Length - 1], unc))
                return path;

            return path + (unc ? path[0] : Path.DirectorySeparatorChar);
        }

        // Like Path.Combine, but null/empty parts are skipped and UNC paths keep their separator.
        public static string Combine(string path1, string path2)
        {
            if (String.IsNullOrEmpty(path1))
                return path2 ?? "";
            if (String.IsNullOrEmpty(path2))
                return path1;
            if (IsPathRooted(path2))
                return path2;

            bool unc = IsUnc(path1);
            if (IsSeparator(path1[path1.Length - 1], unc))
                return path1 + path2;

            return path1 + (unc ? path1[0] : Path.DirectorySeparatorChar) + path2;
        }

        public static bool IsPathRooted(string path)
        {
            if (String.IsNullOrEmpty(path))
                return false;

            return IsUnc(path) || Path.IsPathRooted(path);
        }

        // True for "\\server...", "//server..." (either separator).
        internal static bool IsUnc(string path)
        {
            return path != null && path.Length > 2 && (path[0] == '\\' || path[0] == '/') &&
                   (path[1] == '\\' || path[1] == '/') && path[2] != '\\' && path[2] != '/';
        }

        // The parts of a UNC path ("\\server\share\dir" gives server, share, dir), or null if not UNC.
        internal static string[] SplitUnc(string path)
        {
            if (!IsUnc(path))
                return null;

            return path.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static bool IsSeparator(char c, bool unc)
        {
            return c == '/' || c == Path.DirectorySeparatorChar || (c == '\\' && (unc || s_windows));
        }
    }
}
