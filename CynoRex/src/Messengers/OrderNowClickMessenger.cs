/*
 * MvvmCross message carrying the mymedicineprescription item passed in with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class OrderNowClickMessenger : MvxMessage
    {
        public OrderNowClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: an item of any other type throws InvalidCastException.
            MyMedicineprescription = (mymedicineprescription)item;
        }

        public mymedicineprescription MyMedicineprescription { get; set; }
    }
}
