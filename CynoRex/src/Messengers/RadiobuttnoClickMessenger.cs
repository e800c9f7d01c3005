/*
 * MvvmCross message carrying the mymedicineprescription item passed in with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class RadiobuttnoClickMessenger : MvxMessage
    {
        public RadiobuttnoClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast, so an item of another type throws InvalidCastException.
            RadioButtonClick = (mymedicineprescription)item;
        }

        public mymedicineprescription RadioButtonClick { get; set; }
    }
}
