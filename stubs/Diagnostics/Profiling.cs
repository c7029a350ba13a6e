// Stand-in for the missing TelriRo library: a named profiling section (it only records its names).
namespace TelriRo.Diagnostics.Profiling
{
    public class ProfilingSection
    {
        private readonly string m_group;
        private readonly string m_name;

        public ProfilingSection(string group, string name)
        {
            m_group = group ?? "";
            m_name = name ?? "";
        }

        public override string ToString()
        {
            return m_group + "." + m_name;
        }
    }
}
