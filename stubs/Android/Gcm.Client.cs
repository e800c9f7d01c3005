// Stand-in for the Gcm.Client component (Google Cloud Messaging for Xamarin.Android). There is no GCM server here: the host hands
// the service the intents GCM would send, and it dispatches them to its handlers.
using Android.App;
using Android.Content;

namespace Gcm.Client
{
    public static class GcmClient
    {
        internal static string RegistrationId = "";

        public static bool IsRegistered(Context context) => RegistrationId.Length > 0;

        public static string GetRegistrationId(Context context) => RegistrationId;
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
