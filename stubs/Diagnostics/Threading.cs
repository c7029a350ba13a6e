// Stand-in for the missing TelriRo library: Thread2 creates (but does not start) a background thread.
using System.Threading;

namespace TelriRo.Threading
{
    public static class Thread2
    {
        // The thread is a background thread and not started; the caller configures and starts it.
        public static Thread CreateThread(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            return thread;
        }
    }
}
