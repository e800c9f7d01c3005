/*
 * MvvmCross message carrying one scheduleslist item together with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class DiscontinueSchedsClickMessenger : MvxMessage
    {

        public DiscontinueSchedsClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast, so any other item type throws InvalidCastException.
            DiscontinueScheds = (scheduleslist)item;
        }

        public scheduleslist DiscontinueScheds { get; set; }

    }
}
