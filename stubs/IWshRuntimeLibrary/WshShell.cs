// Stand-in (built with the missing TelriRo library) for the Windows Script Host COM interop, which
// has no COM server on Linux: CreateShortcut reads a shell link (.lnk) file itself for its target.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// CreateShortcut wraps the link path in a ShellLinkShortcut, whose constructor resolves the
    /// full path and parses the .lnk bytes once, taking the target from LinkInfo (local base path
    /// or network share plus suffix) or else from the relative path in StringData. A missing file
    /// or any failure while parsing leaves TargetPath empty. Unlike the Windows Script Host
    /// shortcut, these interfaces expose only read-only FullName and TargetPath, with no Arguments,
    /// WorkingDirectory or Save, so a shortcut can be read but not written.
    /// </summary>
    public interface IWshShell
    {
        object CreateShortcut(string pathLink);
    }

    public interface IWshShortcut
    {
        string FullName { get; }

        string TargetPath { get; }
    }

    public class WshShellClass : IWshShell
    {
        // Returns an IWshShortcut. A missing or unreadable file gives an empty TargetPath.
        public object CreateShortcut(string pathLink)
        {
            return new ShellLinkShortcut(pathLink);
        }
    }

    internal class ShellLinkShortcut : IWshShortcut
    {
        private readonly string m_fullName;
        private readonly string m_targetPath;

        public ShellLinkShortcut(string pathLink)
        {
            m_fullName = Path.GetFullPath(pathLink);

            try
            {
                m_targetPath = File.Exists(m_fullName) ? ReadTarget(File.ReadAllBytes(m_fullName), m_fullName) : "";
            }
            catch (Exception)
            {
                m_targetPath = "";
            }
        }

        public string FullName
        {
            get { return m_fullName; }
        }

        public string TargetPath
        {
            get { return m_targetPath; }
        }

        // Shell Link binary format: a 0x4C-byte header, an optional LinkTargetIDList, an optional
        // LinkInfo (local base path or network share, plus common path suffix), then StringData.
        private static string ReadTarget(byte[] data, string linkPath)
        {
            if (data.Length < 0x4C || BitConverter.ToInt32(data, 0) != 0x4C)
                return "";

            int flags = BitConverter.ToInt32(data, 0x14);
            int position = 0x4C;

            if ((flags & 0x1) != 0) // HasLinkTargetIDList
                position += 2 + BitConverter.ToUInt16(data, position);

            if ((flags & 0x2) != 0) // HasLinkInfo
            {
                int info = position;
                position += BitConverter.ToInt32(data, info);

                if ((flags & 0x100) == 0) // not ForceNoLinkInfo
                {
                    string target = ReadLinkInfo(data, info);
                    if (!String.IsNullOrEmpty(target))
                        return target;
                }
            }

            // No usable LinkInfo: take the relative path from StringData (after the optional name).
            bool unicode = (flags & 0x80) != 0;
            if ((flags & 0x4) != 0) // HasName
                ReadCountedString(data, ref position, unicode);
            if ((flags & 0x8) == 0) // no HasRelativePath
                return "";

            string relative = ReadCountedString(data, ref position, unicode);
            if (Path.DirectorySeparatorChar != '\\')
                relative = relative.Replace('\\', Path.DirectorySeparatorChar);
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(linkPath), relative));
        }

        private static string ReadLinkInfo(byte[] data, int info)
        {
            int headerSize = BitConverter.ToInt32(data, info + 0x04);
            int infoFlags = BitConverter.ToInt32(data, info + 0x08);
            bool hasUnicode = headerSize >= 0x24;

            string suffix = hasUnicode && BitConverter.ToInt32(data, info + 0x20) != 0
                ? ReadUnicode(data, info + BitConverter.ToInt32(data, info + 0x20))
                : ReadAnsi(data, info + BitConverter.ToInt32(data, info + 0x18));

            if ((infoFlags & 0x1) != 0) // VolumeIDAndLocalBasePath
            {
                string basePath = hasUnicode && BitConverter.ToInt32(data, info + 0x1C) != 0
                    ? ReadUnicode(data, info + BitConverter.ToInt32(data, info + 0x1C))
                    : ReadAnsi(data, info + BitConverter.ToInt32(data, info + 0x10));
                return basePath + suffix;
            }

            if ((infoFlags & 0x2) != 0) // CommonNetworkRelativeLinkAndPathSuffix
            {
                int network = info + BitConverter.ToInt32(data, info + 0x14);
                int netNameOffset = BitConverter.ToInt32(data, network + 0x08);
                string netName = netNameOffset > 0x14
                    ? ReadUnicode(data, network + BitConverter.ToInt32(data, network + 0x14))
                    : ReadAnsi(data, network + netNameOffset);
                return suffix.Length == 0 ? netName : netName.TrimEnd('\\') + @"\" + suffix;
            }

            return null;
        }

        private static string ReadAnsi(byte[] data, int start)
        {
            int end = Array.IndexOf(data, (byte)0, start);
            if (end < 0)
                throw new InvalidDataException("Unterminated string in shell link.");
            return Encoding.Default.GetString(data, start, end - start);
        }

        private static string ReadUnicode(byte[] data, int start)
        {
            int end = start;
            while (data[end] != 0 || data[end + 1] != 0)
                end += 2;
            return Encoding.Unicode.GetString(data, start, end - start);
        }

        // A StringData entry: a 16-bit character count, then the characters.
        private static string ReadCountedString(byte[] data, ref int position, bool unicode)
        {
            int count = BitConverter.ToUInt16(data, position);
            int length = unicode ? count * 2 : count;
            string text = (unicode ? Encoding.Unicode : Encoding.Default).GetString(data, position + 2, length);
            position += 2 + length;
            return text;
        }
    }
}
