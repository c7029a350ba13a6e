// Stand-in for the missing TelriRo library: TextFile reads a whole text file (even one that another
// process has open for writing).
using System.IO;
using System.Text;

namespace TelriRo.Text
{
    public static class TextFile
    {
        // UTF-8 unless a byte order mark says otherwise.
        public static string ReadStringFromFile(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
