// Stand-in for Android.Resource of Xamarin.Android: the framework's own resource ids the app uses.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Color
        {
            public const int Transparent = 0x0106000d;
        }

        public sealed class Id
        {
            public const int Text1 = 0x01020014;
        }

        public sealed class Layout
        {
            public const int SimpleSpinnerDropDownItem = 0x01090009;
        }
    }
}
