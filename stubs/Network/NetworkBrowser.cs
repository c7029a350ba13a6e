// Stand-in for the missing TelriRo library: UNC path tests and conversions, and network browsing.
// Windows network browsing does not exist on Linux, so servers and shares are the network file
// systems mounted on this machine (/proc/mounts: cifs, smb3, nfs, nfs4, sshfs, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TelriRo.IO;

namespace TelriRo.Management.Network
{
    public static class NetworkBrowser
    {
        internal static string s_mountsFile = "/proc/mounts";

        private static readonly string[] s_networkTypes =
            { "cifs", "smb3", "smbfs", "nfs", "nfs4", "ncpfs", "afs", "fuse.sshfs" };

        private class Mount
        {
            public string Server;       // host name, e.g. "fileserver"
            public string Share;        // UNC form, e.g. "\\fileserver\data"; null for an export of "/"
            public string MountPoint;   // local folder, e.g. "/mnt/data"
        }

        // "\\server" or "//server" (a trailing separator is allowed).
        public static bool IsServer(string path)
        {
            string[] parts = Path2.SplitUnc(path);
            return parts != null && parts.Length == 1;
        }

        // "\\server\share", or the local folder a network share is mounted on.
        public static bool IsRootShare(string path)
        {
            string[] parts = Path2.SplitUnc(path);
            if (parts != null)
                return parts.Length == 2;

            return FindMount(path, true) != null;
        }

        // "\\server" for a UNC path or a path inside a mounted share; null for any other path.
        public static string GetServer(string path)
        {
            string[] parts = Path2.SplitUnc(path);
            if (parts != null)
                return @"\\" + parts[0];

            Mount mount = FindMount(path, false);
            return mount == null ? null : @"\\" + mount.Server;
        }

        // The root of a local (not network) drive: "C:\", or "/" and the other drive roots on Linux.
        public static bool IsLocalDrive(string path)
        {
            if (String.IsNullOrEmpty(path) || Path2.IsUnc(path) || FindMount(path, true) != null)
                return false;

            StringComparison comparison = Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            string wanted = Path2.EnsureTrailingPathSeparator(path);

            try
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.DriveType != DriveType.Network &&
                        String.Equals(Path2.EnsureTrailingPathSeparator(drive.RootDirectory.FullName), wanted, comparison))
                        return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        // The network form of a path: UNC paths are given as "\\server\share\...", a path inside a
        // mounted share becomes the UNC path of the share plus the rest; any other path is returned as is.
        public static string ToNetwork(string path)
        {
            string[] parts = Path2.SplitUnc(path);
            if (parts != null)
                return @"\\" + String.Join(@"\", parts);

            Mount mount = FindMount(path, false);
            if (mount == null || mount.Share == null)
                return path;

            string rest = FullPath(path).Substring(mount.MountPoint.Length).Trim('/');
            return rest.Length == 0 ? mount.Share : mount.Share + @"\" + rest.Replace('/', '\\');
        }

        // The servers of the mounted network shares, as "\\server" strings (each once).
        public static ArrayList GetNetworkConnections()
        {
            ArrayList connections = new ArrayList();
            List<string> servers = new List<string>();

            foreach (Mount mount in ReadMounts())
            {
                if (!servers.Contains(mount.Server.ToLowerInvariant()))
                {
                    servers.Add(mount.Server.ToLowerInvariant());
                    connections.Add(@"\\" + mount.Server);
                }
            }

            return connections;
        }

        // The local folders on which shares of the given server ("\\server") are mounted.
        public static ArrayList GetNetworkFolders(string server)
        {
            string[] parts = Path2.SplitUnc(server);
            if (parts == null || parts.Length != 1)
                throw new ArgumentException("Not a server path: " + server, "server");

            ArrayList folders = new ArrayList();
            foreach (Mount mount in ReadMounts())
            {
                if (String.Equals(mount.Server, parts[0], StringComparison.OrdinalIgnoreCase) && !folders.Contains(mount.MountPoint))
                    folders.Add(mount.MountPoint);
            }

            return folders;
        }

        // The mount whose folder is path (exact) or holds path (deepest one), or null.
        private static Mount FindMount(string path, bool exact)
        {
            if (String.IsNullOrEmpty(path) || Path2.IsUnc(path))
                return null;

            string full = FullPath(path);
            if (full == null)
                return null;

            Mount found = null;
            foreach (Mount mount in ReadMounts())
            {
                bool match = full == mount.MountPoint ||
                             (!exact && full.StartsWith(mount.MountPoint.TrimEnd('/') + "/", StringComparison.Ordinal));
                if (match && (found == null || mount.MountPoint.Length > found.MountPoint.Length))
                    found = mount;
            }

            return found;
        }

        private static string FullPath(string path)
        {
            try
            {
                string full = Path.GetFullPath(path);
                return full.Length > 1 ? full.TrimEnd('/') : full;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static List<Mount> ReadMounts()
        {
            List<Mount> mounts = new List<Mount>();
            string[] lines;
            try
            {
                if (!File.Exists(s_mountsFile))
                    return mounts;
                lines = File.ReadAllLines(s_mountsFile);
            }
            catch (Exception)
            {
                return mounts;
            }

            foreach (string line in lines)
            {
                string[] fields = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 3 || Array.IndexOf(s_networkTypes, fields[2]) < 0)
                    continue;

                Mount mount = ParseSource(Unescape(fields[0]));
                if (mount == null)
                    continue;

                string mountPoint = Unescape(fields[1]);
                mount.MountPoint = mountPoint.Length > 1 ? mountPoint.TrimEnd('/') : mountPoint;
                mounts.Add(mount);
            }

            return mounts;
        }

        // "//server/share[/dir]" (SMB), "server:/export[/dir]" (NFS), "user@host:/dir" (sshfs).
        private static Mount ParseSource(string source)
        {
            Mount mount = new Mount();
            string[] parts = Path2.SplitUnc(source);

            if (parts != null)
            {
                mount.Server = parts[0];
                mount.Share = parts.Length > 1 ? @"\\" + String.Join(@"\", parts) : null;
                return mount;
            }

            int colon = source.StartsWith("[") ? source.IndexOf("]:", StringComparison.Ordinal) + 1 : source.IndexOf(':');
            if (colon <= 0)
                return null;

            string host = source.Substring(0, colon);
            host = host.Substring(host.LastIndexOf('@') + 1);
            if (host.Length == 0)
                return null;

            string remote = source.Substring(colon + 1).Trim('/');
            mount.Server = host;
            mount.Share = remote.Length > 0 ? @"\\" + host + @"\" + remote.Replace('/', '\\') : null;
            return mount;
        }

        // /proc/mounts writes space, tab, newline and backslash as \040, \011, \012 and \134.
        private static string Unescape(string field)
        {
            if (field.IndexOf('\\') < 0)
                return field;

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < field.Length; i++)
            {
                if (field[i] == '\\' && IsOctal(field, i + 1))
                {
                    builder.Append((char)Convert.ToInt32(field.Substring(i + 1, 3), 8));
                    i += 3;
                }
                else
                    builder.Append(field[i]);
            }

            return builder.ToString();
        }

        private static bool IsOctal(string text, int start)
        {
            for (int i = start; i < start + 3; i++)
            {
                if (i >= text.Length || text[i] < '0' || text[i] > '7')
                    return false;
            }

            return true;
        }
    }
}
