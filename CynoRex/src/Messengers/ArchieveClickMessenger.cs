/*
 * MvvmCross message carrying a localpharmmedreqhistory item along with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class ArchieveClickMessenger : MvxMessage
    {
        public ArchieveClickMessenger(object sender, object item) : base(sender)
        {
            // The cast is direct, so any other item type throws InvalidCastException.
            Mylocalpharmmedreqhistory = (localpharmmedreqhistory)item;
        }

        public localpharmmedreqhistory Mylocalpharmmedreqhistory { get; set; }
    }
}
