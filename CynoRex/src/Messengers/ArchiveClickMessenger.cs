/*
 * MvvmCross message that hands a mymedicineprescription item to its subscribers.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class ArchiveClickMessenger : MvxMessage
    {
        public ArchiveClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast; passing any other type throws InvalidCastException here.
            ArchiveDetails = (mymedicineprescription)item;
        }

        public mymedicineprescription ArchiveDetails { get; set; }
    }
}
