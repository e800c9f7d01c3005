/*
 * MvvmCross message carrying one localpharmmedreqhistory item together with the sender that
 * published it.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class RequestNowFromRHistoryMessenger : MvxMessage
    {
        public RequestNowFromRHistoryMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: any other item type throws InvalidCastException.
            Mylocalpharmmedreqhistory = (localpharmmedreqhistory)item;
        }

        public localpharmmedreqhistory Mylocalpharmmedreqhistory { get; set; }
    }
}
