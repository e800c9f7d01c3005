/*
 * MvvmCross message carrying one rnthread item, not a list, with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;


namespace CynoRex.Messengers
{
    public class ArchiveDiscussionClickMessenger : MvxMessage
    {
        public ArchiveDiscussionClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: any item other than rnthread throws InvalidCastException.
            rnthreadList = (rnthread)item;
        }

        public rnthread rnthreadList { get; set; }
    }
}
