using System.Collections.Generic;
using Android.App;
using Android.OS;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// One delivery order, chosen through ApiConstants.mrmedicinedeliveryorderdetailsID. Its medicine rows read the
    /// order's status from SDpharmacyDetails.
    /// </summary>
    [Activity(Label = "MedicineDeliveriesProfileView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MedicineDeliveriesProfileView : MvxActivity
    {
        public static List<mrmedicinedeliveryorderdetails> SDpharmacyDetails = new List<mrmedicinedeliveryorderdetails>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SDpharmacyDetails = MedicineDeliveryDBServices.GetPharmacydeliveryorderIDStatic(ApiConstants.mrmedicinedeliveryorderdetailsID).Result;
        }
    }
}
