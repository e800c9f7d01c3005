/*
 * MvvmCross message carrying a mymedicineprescription item with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class ShareClickMessenger : MvxMessage
    {
        public ShareClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: an item of another type throws InvalidCastException.
            MyShareClick = (mymedicineprescription)item;
        }

        public mymedicineprescription MyShareClick { get; set; }
    }
}
