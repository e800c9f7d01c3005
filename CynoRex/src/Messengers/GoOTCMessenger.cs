/*
 * MvvmCross message carrying one medicineotctable item to subscribers.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class GoOTCMessenger : MvxMessage
    {
        public GoOTCMessenger(object sender, object item) : base(sender)
        {
            // Direct cast, so a mismatched item throws InvalidCastException.
            OTCDetails = (medicineotctable)item;
        }

        public medicineotctable OTCDetails { get; set; }
    }
}
