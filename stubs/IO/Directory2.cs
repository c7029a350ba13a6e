// Stand-in for the missing TelriRo library: lists a folder's sub-folders and the files that match
// a Windows-style search pattern, optionally leaving out hidden entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace TelriRo.IO
{
    public static class Directory2
    {
        // Sub-folders (always, whatever the pattern) then matching files, each sorted by name.
        // searchPattern: one or more wildcard patterns separated by ';' (e.g. "*.txt;*.cs"),
        // matched without regard to case; "*.*", "*" or an empty pattern match every file.
        // skipHidden: leave out hidden entries (names starting with '.' or the Hidden attribute).
        // A folder that cannot be listed throws; an entry that cannot be read is left out.
        public static IEnumerable<FileData> GetAllDatas(string folder, string searchPattern, bool skipHidden)
        {
            DirectoryInfo directory = new DirectoryInfo(folder);
            List<Regex> patterns = ParsePattern(searchPattern);
            List<FileData> folders = new List<FileData>();
            List<FileData> files = new List<FileData>();

            foreach (FileSystemInfo info in directory.GetFileSystemInfos())
            {
                try
                {
                    if (!info.Exists)
                        continue;
                    if (skipHidden && (info.Name.StartsWith(".") || (info.Attributes & FileAttributes.Hidden) != 0))
                        continue;

                    FileInfo file = info as FileInfo;
                    if (file == null)
                        folders.Add(new FileData(info.FullName, true, 0, info.LastWriteTime));
                    else if (Matches(info.Name, patterns))
                        files.Add(new FileData(file.FullName, false, file.Length, file.LastWriteTime));
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }

            Comparison<FileData> byName = delegate(FileData a, FileData b)
            {
                return String.Compare(Path.GetFileName(a.Path), Path.GetFileName(b.Path), StringComparison.OrdinalIgnoreCase);
            };
            folders.Sort(byName);
            files.Sort(byName);
            folders.AddRange(files);
            return folders;
        }

        // null means "every file".
        private static List<Regex> ParsePattern(string searchPattern)
        {
            List<Regex> patterns = new List<Regex>();

            foreach (string part in (searchPattern ?? "").Split(';'))
            {
                string pattern = part.Trim();
                if (pattern.Length == 0)
                    continue;
                if (pattern == "*" || pattern == "*.*")
                    return null;

                string regex = Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".");
                patterns.Add(new Regex("^" + regex + "$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant));
            }

            return patterns.Count == 0 ? null : patterns;
        }

        private static bool Matches(string name, List<Regex> patterns)
        {
            if (patterns == null)
                return true;

            foreach (Regex pattern in patterns)
            {
                if (pattern.IsMatch(name))
                    return true;
            }

            return false;
        }
    }
}
