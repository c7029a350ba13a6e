// Stand-in for the missing TelriRo library: a path (or regular expression) to be replaced,
// with the path it maps to on Windows, Linux and Mac, and how it is matched.
namespace TelriRo.IO
{
    public class MappedOSPath
    {
        private readonly string m_path;
        private readonly string m_windowsPath;
        private readonly string m_linuxPath;
        private readonly string m_macPath;
        private readonly bool m_caseSensitive;
        private readonly bool m_regularExpression;

        public MappedOSPath(string path, string windowsPath, string linuxPath, string macPath, bool caseSensitive, bool regularExpression)
        {
            m_path = path ?? "";
            m_windowsPath = windowsPath ?? "";
            m_linuxPath = linuxPath ?? "";
            m_macPath = macPath ?? "";
            m_caseSensitive = caseSensitive;
            m_regularExpression = regularExpression;
        }

        // The path being mapped (the "Replace Path"), as given to the constructor.
        public string Path
        {
            get { return m_path; }
        }

        public string WindowsPath
        {
            get { return m_windowsPath; }
        }

        public string LinuxPath
        {
            get { return m_linuxPath; }
        }

        public string MacPath
        {
            get { return m_macPath; }
        }

        public bool CaseSensitive
        {
            get { return m_caseSensitive; }
        }

        public bool RegularExpression
        {
            get { return m_regularExpression; }
        }
    }
}
