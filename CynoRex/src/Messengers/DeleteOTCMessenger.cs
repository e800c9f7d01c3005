/*
 * MvvmCross message carrying one medicineotctable item with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class DeleteOTCMessenger : MvxMessage
    {
        public DeleteOTCMessenger(object sender, object item) : base(sender)
        {
            // Direct cast, so any other item type throws InvalidCastException.
            DelteOTCDetails = (medicineotctable)item;
        }

        public medicineotctable DelteOTCDetails { get; set; }
    }
}
