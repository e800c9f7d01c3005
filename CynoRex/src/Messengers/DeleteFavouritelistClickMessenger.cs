/*
 * MvvmCross message carrying one myfavourites item together with its sender.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;


namespace CynoRex.Messengers
{
    public class DeleteFavouritelistClickMessenger : MvxMessage
    {
        public DeleteFavouritelistClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: an item that is not myfavourites throws InvalidCastException.
            FavourtlistDetails = (myfavourites)item;
        }

        public myfavourites FavourtlistDetails { get; set; }
    }
}
