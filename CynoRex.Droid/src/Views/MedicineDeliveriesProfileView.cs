/*
 * Reads one order id from a shared static and fills the screen from the local database. The
 * order's pharmacy details go into a public static list, and its prescribed and over-the-counter
 * medicine responses feed two recycler views. Each query waits synchronously on its task.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using CynoRex.Droid.Views.OrderMedicines;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Droid.Views;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// One delivery order, chosen through ApiConstants.mrmedicinedeliveryorderdetailsID: its prescribed and its
    /// over-the-counter medicines, whose rows read the order's status from SDpharmacyDetails.
    /// </summary>
    [Activity(Label = "MedicineDeliveriesProfileView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MedicineDeliveriesProfileView : MvxActivity
    {
        /// <summary>
        /// Each OnCreate replaces this list, so a later screen for another order changes what an
        /// earlier screen's rows read.
        /// </summary>
        public static List<mrmedicinedeliveryorderdetails> SDpharmacyDetails = new List<mrmedicinedeliveryorderdetails>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MedicineDeliveriesProfile);
            // The id is read once, so all three queries below use the same order even if the
            // static changes meanwhile.
            int order = ApiConstants.mrmedicinedeliveryorderdetailsID;
            // This is filled before either adapter is created, so the rows find the order's status
            // when they bind.
            SDpharmacyDetails = MedicineDeliveryDBServices.GetPharmacydeliveryorderIDStatic(order).Result;
            // A RecyclerView lays out no rows until it has a layout manager, so each list gets one
            // before its adapter.
            var prescribed = FindViewById<RecyclerView>(Resource.Id.SDPrescribedMedicines);
            prescribed.SetLayoutManager(new LinearLayoutManager(this));
            prescribed.SetAdapter(new SDPrescribeMedRecyclerview(this, MedicineDeliveryDBServices.GetPharmadeliverymedrespStatic(order).Result));
            var otc = FindViewById<RecyclerView>(Resource.Id.SDOTCMedicines);
            otc.SetLayoutManager(new LinearLayoutManager(this));
            otc.SetAdapter(new SDOTCMedRecyclerview(this, MedicineDeliveryDBServices.GetPharmadeliverymedrespOTCStatic(order).Result));
        }
    }
}
