/*
 * MvvmCross message carrying one ObjPharmacyDetailsList item; the property shares its type's name.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Plugins.Messenger;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.Messengers
{
    public class PharmacyCheckboxMessenger : MvxMessage
    {
        public PharmacyCheckboxMessenger(object sender, object item) : base(sender)
        {
            // The left side is the property and the cast names the type, so any other item type
            // throws InvalidCastException.
            ObjPharmacyDetailsList = (ObjPharmacyDetailsList)item;
        }

        public  ObjPharmacyDetailsList ObjPharmacyDetailsList { get; set; }
    }
}
