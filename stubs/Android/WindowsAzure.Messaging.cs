// Stand-in for WindowsAzure.Messaging (Azure Notification Hubs for Xamarin.Android). There is no hub here: the registrations are kept
// in memory, per hub path, and a host sends the backend's pushes to a tag through them.
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace WindowsAzure.Messaging
{
    public class Registration : Java.Lang.Object
    {
        internal Registration(string pnsHandle, string[] tags) { PNSHandle = pnsHandle; Tags = tags; }

        public string PNSHandle { get; }

        public string[] Tags { get; }
    }

    public class NotificationHub : Java.Lang.Object
    {
        private static readonly Dictionary<string, List<Registration>> Hubs = new Dictionary<string, List<Registration>>();
        private readonly List<Registration> _registrations;
        private string _lastHandle;

        public NotificationHub(string notificationHubPath, string connectionString, Context context)
        {
            lock (Hubs)
            {
                if (!Hubs.TryGetValue(notificationHubPath, out _registrations)) Hubs[notificationHubPath] = _registrations = new List<Registration>();
            }
        }

        /// <summary>Host side: what the app's backend sends through the hub to a tag: GCM brings the data to each registration with the tag.</summary>
        public static void Send(string notificationHubPath, string tag, IDictionary<string, string> data)
        {
            List<Registration> registrations;
            lock (Hubs) if (!Hubs.TryGetValue(notificationHubPath, out registrations)) return;
            string[] handles;
            lock (registrations) handles = registrations.Where(r => r.Tags.Contains(tag)).Select(r => r.PNSHandle).ToArray();
            foreach (var handle in handles) Gcm.Client.GcmClient.Deliver(handle, data);
        }

        /// <summary>Registers the device's handle with the tags, in place of its earlier registration.</summary>
        public Registration Register(string pnsHandle, params string[] tags)
        {
            var registration = new Registration(pnsHandle, tags);
            lock (_registrations)
            {
                _registrations.RemoveAll(r => r.PNSHandle == pnsHandle);
                _registrations.Add(registration);
            }
            _lastHandle = pnsHandle;
            return registration;
        }

        public void Unregister()
        {
            lock (_registrations) _registrations.RemoveAll(r => r.PNSHandle == _lastHandle);
        }

        public void UnregisterAll(string pnsHandle)
        {
            lock (_registrations) _registrations.RemoveAll(r => r.PNSHandle == pnsHandle);
        }
    }
}
