// Stand-in for Android.Provider of Xamarin.Android: the names of the media store, contacts and settings.
namespace Android.Provider
{
    /// <summary>
    /// Constant names and content URIs for the media store, contacts and settings; the phone
    /// numbers URI is the only one that ContentResolver.Query in these stubs accepts, and any other
    /// URI makes it throw.
    /// </summary>
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");

                public static class InterfaceConsts
                {
                    public const string Data = "_data";
                }
            }
        }

        public static class Video
        {
            public static class VideoColumns
            {
                public const string Data = "_data";
            }
        }
    }

    public static class ContactsContract
    {
        public static class Contacts
        {
            public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://com.android.contacts/contacts");

            public static class Photo
            {
                public const string ContentDirectory = "photo";
            }
        }

        public static class CommonDataKinds
        {
            /// <summary>The contacts' phone numbers, a row for each number.</summary>
            public static class Phone
            {
                public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://com.android.contacts/data/phones");

                public const string Number = "data1";

                public static class InterfaceConsts
                {
                    public const string ContactId = "contact_id";
                    public const string DisplayName = "display_name";
                }
            }
        }
    }

    public static class Settings
    {
        public const string ActionSettings = "android.settings.SETTINGS";
    }
}
