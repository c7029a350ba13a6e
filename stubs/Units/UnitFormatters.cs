// Stand-in for the missing TelriRo library: the shared unit formatters.
namespace TelriRo.Units
{
    public static class UnitFormatters
    {
        private static readonly UnitFormatter s_bytes =
            new UnitFormatter(1024, "byte", "bytes", "KB", "MB", "GB", "TB", "PB", "EB");

        // Byte counts in steps of 1024: "0 bytes", "1.5 KB", "2.3 MB".
        public static UnitFormatter BytesFormatter
        {
            get { return s_bytes; }
        }
    }
}
