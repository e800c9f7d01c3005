/*
 * Models the favourites reply: a result envelope around the user's saved delivery addresses.
 */
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// Envelope of the favourites call, with the flag and messages beside the address list.
    /// </summary>
    public class FavouritesModel
    {
        public bool IsSuccessful { get; set; }
        public string SuccessMessage { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Stays null when the reply carries no list, since nothing initializes it.
        /// </summary>
        public List<ObjFavouritesList> ObjFavouritesList { get; set; }
    }

    /// <summary>
    /// One saved delivery address; stored in the myfavourites table, OtherAddress as NewAddressName.
    /// </summary>
    public class ObjFavouritesList
    {
        public int FavouritesID { get; set; }
        public int UserID { get; set; }
        public int AddressTypeID { get; set; }
        public string AddressTypeName { get; set; }
        public string GooglePlaceID { get; set; }
        public string OtherAddress { get; set; }
        public string Address { get; set; }
        public string AddressName { get; set; }
        public string RefreshDatetime { get; set; }
    }
}
