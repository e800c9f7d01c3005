/*
 * MvvmCross message carrying a mymedicineprescription item from its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class DiscontinueClickMessenger : MvxMessage
    {
        public DiscontinueClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: any other item type throws InvalidCastException.
            Discontinue = (mymedicineprescription)item;
        }

        public mymedicineprescription Discontinue { get; set; }
    }
}
