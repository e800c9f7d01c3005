// Stand-in for the Gcm.Client component (Google Cloud Messaging for Xamarin.Android). There is no GCM server here: registering
// issues the device's registration id, and GCM's registration and message intents start the app's GCM service, which
// dispatches them to its handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

namespace Gcm.Client
{
    public static class GcmClient
    {
        internal static string RegistrationId = "";

        public static bool IsRegistered(Context context) => RegistrationId.Length > 0;

        public static string GetRegistrationId(Context context) => RegistrationId;

        /// <summary>Asks GCM for the device's registration id (the one it has, else a new one), which GCM sends to the app's service.</summary>
        public static void Register(Context context, params string[] senderIds) =>
            Deliver(new Intent(GcmServiceBase.ActionRegistration).PutExtra("registration_id", RegistrationId.Length > 0 ? RegistrationId : "gcm-" + Guid.NewGuid().ToString("N")));

        /// <summary>A message pushed to the registration id: GCM sends its data to the app's service while the device holds that id.</summary>
        internal static void Deliver(string registrationId, IDictionary<string, string> data)
        {
            if (registrationId != RegistrationId) return;
            var intent = new Intent(GcmServiceBase.ActionReceive);
            foreach (var pair in data) intent.PutExtra(pair.Key, pair.Value);
            Deliver(intent);
        }

        /// <summary>Starts the app's GCM service (the [Service] that derives from GcmServiceBase) with the intent, as GCM's broadcast does.</summary>
        private static void Deliver(Intent intent)
        {
            var service = Context.Package.GetTypes().FirstOrDefault(t => typeof(GcmServiceBase).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<ServiceAttribute>() != null);
            if (service != null) ((GcmServiceBase)Activator.CreateInstance(service)).OnStartCommand(intent, 0, 1);
        }
    }

    /// <summary>Turns GCM's registration and message intents into calls of the handlers.</summary>
    public abstract class GcmServiceBase : IntentService
    {
        public const string ActionRegistration = "com.google.android.c2dm.intent.REGISTRATION";
        public const string ActionReceive = "com.google.android.c2dm.intent.RECEIVE";

        protected GcmServiceBase(params string[] senderIds) { SenderIds = senderIds; }

        public string[] SenderIds { get; }

        protected abstract void OnRegistered(Context context, string registrationId);

        protected abstract void OnUnRegistered(Context context, string registrationId);

        protected abstract void OnMessage(Context context, Intent intent);

        protected abstract void OnError(Context context, string errorId);

        protected virtual bool OnRecoverableError(Context context, string errorId) => true;

        protected override void OnHandleIntent(Intent intent)
        {
            if (intent.Action == ActionReceive) OnMessage(this, intent);
            if (intent.Action != ActionRegistration) return;
            string error = intent.Extras?.GetString("error"), registrationId = intent.Extras?.GetString("registration_id");
            if (error != null)
            {
                if (error != "SERVICE_NOT_AVAILABLE" || !OnRecoverableError(this, error)) OnError(this, error);
            }
            else if (intent.Extras?.GetString("unregistered") is string old)
            {
                GcmClient.RegistrationId = "";
                OnUnRegistered(this, old);
            }
            else if (registrationId != null)
            {
                GcmClient.RegistrationId = registrationId;
                OnRegistered(this, registrationId);
            }
        }
    }
}
