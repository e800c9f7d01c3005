/*
 * MvvmCross message carrying a mymedicineprescription item from its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class ScheduleClickMessenger : MvxMessage
    {
        public ScheduleClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast, so any other type throws InvalidCastException.
            MyScheduleClick = (mymedicineprescription)item;
        }

        public mymedicineprescription MyScheduleClick { get; set; }
    }
}
