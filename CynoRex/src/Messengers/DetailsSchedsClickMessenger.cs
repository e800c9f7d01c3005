/*
 * MvvmCross message that hands one scheduleslist item to subscribers.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class DetailsSchedsClickMessenger : MvxMessage
    {

        public DetailsSchedsClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast, so a mismatched item throws InvalidCastException.
            SchedDetails = (scheduleslist)item;
        }

        public scheduleslist SchedDetails { get; set; }

    }
}
