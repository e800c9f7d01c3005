/*
 * MvvmCross message carrying one doctorplaceofpractice item with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;


namespace CynoRex.Messengers
{
    public class DoctorTimingsClickMessenger : MvxMessage
    {
        public DoctorTimingsClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: any other item type throws InvalidCastException.
            DoctorTimings = (doctorplaceofpractice)item;
        }

        public doctorplaceofpractice DoctorTimings { get; set; }

    }
}
