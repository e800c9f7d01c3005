/*
 * MvvmCross message carrying a mymedicineprescription item from its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class RadioClickMessenger : MvxMessage
    {
        public RadioClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: any other item type throws InvalidCastException.
            PrescriptionDetails = (mymedicineprescription)item;
        }

        public mymedicineprescription PrescriptionDetails { get; set; }
    }
}
