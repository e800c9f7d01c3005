/*
 * MvvmCross message carrying a mymedicineprescription item from its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class NewSchedRadioMessenger : MvxMessage
    {
        public NewSchedRadioMessenger(object sender, object item) : base(sender)
        {
            // Direct cast, so any other item type throws InvalidCastException.
            NewSchPrescDetails = (mymedicineprescription)item;
        }

        public mymedicineprescription NewSchPrescDetails { get; set; }
    }
}
