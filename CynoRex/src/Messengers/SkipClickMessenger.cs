/*
 * MvvmCross message carrying one Schedulemedicinedata item with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class SkipClickMessenger : MvxMessage
    {

        public SkipClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast, so any other item type throws InvalidCastException.
            SchedDetails = (Schedulemedicinedata)item;
        }

        public Schedulemedicinedata SchedDetails { get; set; }

    }
}
