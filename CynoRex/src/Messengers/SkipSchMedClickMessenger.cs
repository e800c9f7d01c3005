/*
 * MvvmCross message carrying one Schedulemedicinedata item from its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class SkipSchMedClickMessenger : MvxMessage
    {

        public SkipSchMedClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: any other item type throws InvalidCastException.
            SchedMedDetails = (Schedulemedicinedata)item;
        }

        public Schedulemedicinedata SchedMedDetails { get; set; }

    }
}
