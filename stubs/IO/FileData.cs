// Stand-in for the missing TelriRo library: one entry of a folder listing made by Directory2.
using System;

namespace TelriRo.IO
{
    public class FileData
    {
        private readonly string m_path;
        private readonly bool m_isDirectory;
        private readonly long m_size;
        private readonly DateTime m_lastWriteTime;

        internal FileData(string path, bool isDirectory, long size, DateTime lastWriteTime)
        {
            m_path = path;
            m_isDirectory = isDirectory;
            m_size = size;
            m_lastWriteTime = lastWriteTime;
        }

        // Full path of the entry.
        public string Path
        {
            get { return m_path; }
        }

        public bool IsDirectory
        {
            get { return m_isDirectory; }
        }

        // Length in bytes for a file, 0 for a folder.
        public long Size
        {
            get { return m_size; }
        }

        // Local time.
        public DateTime LastWriteTime
        {
            get { return m_lastWriteTime; }
        }
    }
}
