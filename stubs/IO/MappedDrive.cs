// Stand-in for the missing TelriRo library: a drive letter (or local mount path) mapped to a
// remote folder, with the optional credentials used to connect it.
namespace TelriRo.IO
{
    public class MappedDrive
    {
        public MappedDrive()
        {
            Username = "";
            Password = "";
            LocalPath = "";
            RemotePath = "";
        }

        public string Username { get; set; }

        public string Password { get; set; }

        // The local side, e.g. "Z:" or a mount folder.
        public string LocalPath { get; set; }

        // The remote folder, e.g. "\\server\share".
        public string RemotePath { get; set; }
    }
}
