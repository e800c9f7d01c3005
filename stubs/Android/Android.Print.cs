// Stand-in for Android.Print of Xamarin.Android. There is no printer on this host: a print job is queued with its document and
// nothing is printed.
using System.Collections.Generic;

namespace Android.Print
{
    public abstract class PrintDocumentAdapter : Java.Lang.Object { }

    public class PrintAttributes : Java.Lang.Object { }

    public class PrintJobInfo : Java.Lang.Object
    {
        internal PrintJobInfo(string label) { Label = label; }

        public string Label { get; }
    }

    public class PrintJob : Java.Lang.Object
    {
        internal PrintJob(string label, PrintDocumentAdapter document) { Info = new PrintJobInfo(label); Document = document; }

        public PrintJobInfo Info { get; }

        /// <summary>Host side: the document the job prints.</summary>
        public PrintDocumentAdapter Document { get; }
    }

    public class PrintManager : Java.Lang.Object
    {
        private readonly List<PrintJob> _jobs = new List<PrintJob>();

        internal PrintManager() { }

        /// <summary>The print jobs queued, oldest first.</summary>
        public IList<PrintJob> PrintJobs { get { lock (_jobs) return _jobs.ToArray(); } }

        public PrintJob Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes)
        {
            var job = new PrintJob(printJobName, documentAdapter);
            lock (_jobs) _jobs.Add(job);
            return job;
        }
    }
}
