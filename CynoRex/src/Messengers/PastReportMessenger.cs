/*
 * MvvmCross message carrying one myreports item with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class PastReportMessenger : MvxMessage
    {
        public PastReportMessenger(object sender, object item) : base(sender)
        {
            // Direct cast, so any other type throws InvalidCastException.
            ReportDetails = (myreports)item;
        }

        public myreports ReportDetails { get; set; }
    }
}
