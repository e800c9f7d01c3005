/*
 * MvvmCross message carrying one scheduleslist item with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class DeleteSchedsClickMessenger : MvxMessage
    {
        public DeleteSchedsClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: an item of any other type throws InvalidCastException.
            DeleteSchedDetails = (scheduleslist)item;
        }

        public scheduleslist DeleteSchedDetails { get; set; }
    }
}
