/*
 * MvvmCross message carrying a mymedicineprescription item from its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class DeleteClickMessenger : MvxMessage
    {
        public DeleteClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: an item of another type throws InvalidCastException.
            DeleteDetails = (mymedicineprescription)item;
        }

        public mymedicineprescription DeleteDetails { get; set; }
    }
}
