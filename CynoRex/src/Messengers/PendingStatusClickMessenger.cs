/*
 * MvvmCross message that passes one rnthread item from its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;


namespace CynoRex.Messengers
{
    public class PendingStatusClickMessenger : MvxMessage
    {
        public PendingStatusClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: any other item type throws InvalidCastException.
            rnthreadList = (rnthread)item;
        }

        public rnthread rnthreadList { get; set; }
    }
}
