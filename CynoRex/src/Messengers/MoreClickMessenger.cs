/*
 * MvvmCross message carrying one scheduleslist item with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class MoreClickMessenger : MvxMessage
    {
        public MoreClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: any other item type throws InvalidCastException.
            schedulesList = (scheduleslist)item;
        }

        public scheduleslist schedulesList { get; set; }
    }
}
