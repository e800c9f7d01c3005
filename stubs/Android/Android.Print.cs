// Stand-in for Android.Print of Xamarin.Android. There is no printer on this host: a print job is taken and nothing is printed.
namespace Android.Print
{
    public abstract class PrintDocumentAdapter : Java.Lang.Object { }

    public class PrintAttributes : Java.Lang.Object { }

    public class PrintJob : Java.Lang.Object
    {
        internal PrintJob() { }
    }

    public class PrintManager : Java.Lang.Object
    {
        internal PrintManager() { }

        public PrintJob Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes) => new PrintJob();
    }
}
