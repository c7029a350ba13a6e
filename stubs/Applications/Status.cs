// Stand-in for the missing TelriRo library: status text and progress broadcast to registered
// clients (such as the splash screen).
using System.Collections.Generic;
using System.Windows.Forms;

namespace TelriRo.Applications.Status
{
    public interface IStatusClient
    {
        void UpdateStatus(string statusText);
        // progressPercentage is 0..100.
        void UpdateProgress(int progressPercentage);
    }

    // Process-wide; add clients to Clients. Clients that are disposed controls are dropped.
    public class StatusManager
    {
        private static readonly StatusManager s_instance = new StatusManager();
        private readonly List<IStatusClient> m_clients = new List<IStatusClient>();

        private StatusManager()
        {
        }

        public static StatusManager GetInstance()
        {
            return s_instance;
        }

        public IList<IStatusClient> Clients
        {
            get { return m_clients; }
        }

        public void UpdateStatus(string statusText)
        {
            foreach (IStatusClient client in GetLiveClients())
            {
                client.UpdateStatus(statusText);
            }
        }

        public void UpdateProgress(int progressPercentage)
        {
            foreach (IStatusClient client in GetLiveClients())
            {
                client.UpdateProgress(progressPercentage);
            }
        }

        private IStatusClient[] GetLiveClients()
        {
            lock (m_clients)
            {
                m_clients.RemoveAll(delegate(IStatusClient client)
                {
                    Control control = client as Control;
                    return client == null || (control != null && control.IsDisposed);
                });
                return m_clients.ToArray();
            }
        }
    }
}
