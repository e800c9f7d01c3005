/*
 * Hosts three delivery tabs (shipping, order delivery and closed) in a TabHost and keeps a shared
 * static tab index in step with the tab the user picks. OnCreate inflates the layout, wires the
 * swipe-to-refresh, help and video handlers through InitComponents, then builds and adds the tabs.
 * A nested listener reads the static TabHost and tab specs and turns the current tab into 0, 1 or
 * 2. The back button resets that index to 0 before closing the screen and asking the view model to
 * go home.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Views;

using Android.Content.Res;

using CynoRex.Droid.src.DroidUtils;

using Android.Util;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.ViewModels;
using CynoRex.PCLUtils;
using Android.Support.V4.Widget;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Droid.Views
{
    [Activity(Label = "MedicineDeliveriesView", Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class MedicineDeliveriesView : MvxActivity
    {

        MedicineDeliveriesView mContext;
        Resources res;
        /// <summary>
        /// Static so the nested listener can reach the tabs, and each OnCreate overwrites these
        /// fields with the newest instance's views.
        /// </summary>
        public static TabHost tabHost;
       
        public static TabHost.TabSpec spec1;
        public static TabHost.TabSpec spec2;
        public static TabHost.TabSpec spec3;
        SwipeRefreshLayout ShippingDeliveryRefreshLL;
        SwipeRefreshLayout ClosedOrderListRefreshLL;
        SwipeRefreshLayout DeliveryOrderRefreshLL;
        TextView helptext, video;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MedicinedeliveryPage);
            tabHost = FindViewById<TabHost>(Resource.Id.Tabhost);
            // Both text views must be found before InitComponents runs, because it attaches click
            // handlers to them.
            helptext = FindViewById<TextView>(Resource.Id.OrderList_HelpText);
            video = FindViewById<TextView>(Resource.Id.OrderListvideolink);
            mContext = this;

            res = mContext.Resources;
            InitComponents();
            // Setup must run before any AddTab, since this TabHost is not hosted by a TabActivity.
            tabHost.Setup();

            // The listener compares against the tags ID_1 to ID_3, and adding spec1 first makes it
            // the tab shown initially.
            spec1 = tabHost.NewTabSpec("ID_1");
            spec1.SetContent(Resource.Id.ShippingDeliveryTab);
            spec1.SetIndicator(AndroidUtils.getTabIndicatorSingle(mContext, res.GetString(Resource.String.MedicineDelivery_Titile_First)));

            spec2 = tabHost.NewTabSpec("ID_2");
            spec2.SetContent(Resource.Id.Order_Delivery_Tab);
            spec2.SetIndicator(AndroidUtils.getTabIndicatorSingle(mContext, res.GetString(Resource.String.MedicineDelivery_Titile_Second)));

            spec3 = tabHost.NewTabSpec("ID_3");
            spec3.SetContent(Resource.Id.Closed_Delivery_Tab);
            spec3.SetIndicator(AndroidUtils.getTabIndicatorSingle(mContext, res.GetString(Resource.String.MedicineDelivery_Titile_Third)));

            tabHost.AddTab(spec1);
            tabHost.AddTab(spec2);
            tabHost.AddTab(spec3);

            // Registered after the tabs are added, so building them does not fire it, and the
            // static index keeps its previous value until the user switches tabs.
            tabHost.SetOnTabChangedListener(new TabchangeListener(mContext));


           
        }
        /// <summary>
        /// Opens a full-screen help overlay, fills it with help text read from the database for
        /// screen key 10, and wires a video link and an OK button that dismisses the overlay.
        /// </summary>
        public void HelpPopup()
        {
            try
            {


                LayoutInflater layoutInflater = (LayoutInflater)GetSystemService(LayoutInflaterService);
                List<HelpContentMaster> helpText = new List<HelpContentMaster>();
                View popupView = layoutInflater.Inflate(Resource.Layout.layout_help_component, null);
                // Created with zero size and focusable, then set to MatchParent both ways before
                // it is shown, so it covers the whole window.
                PopupWindow popupWindow = new PopupWindow(popupView, 0, 0, true);

                popupWindow.Width = ViewGroup.LayoutParams.MatchParent;
                popupWindow.Height = ViewGroup.LayoutParams.MatchParent;
                 
                View container = popupWindow.ContentView;
                // The popup is already on screen before its text is loaded from the database
                // below.
                popupWindow.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);
                TextView help = popupWindow.ContentView.FindViewById<TextView>(Resource.Id.helpText);
                TextView videotext = popupWindow.ContentView.FindViewById<TextView>(Resource.Id.helpvideotext);
                Button ok = popupWindow.ContentView.FindViewById<Button>(Resource.Id.okBtnTHelp);
                
                helpText = JalriVikDBServices.GethelpcontentbyScreenstatic(10);
                // Only the first returned row is used, and if the list is empty the indexer throws
                // and control passes to the catch block below.
                help.Text = helpText[0].Helpcontent.ToString();
                videotext.Click += delegate
                {
                    // An ActionView intent lets the system choose an app to open the fixed video
                    // address.
                    Intent i = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://www.youtube.com/watch?v=cFQLmHCguGs"));
                    StartActivity(i);
                    

                };
                ok.Click += delegate
                {
                    popupWindow.Dismiss();
                   
                };
            }
            catch (Exception ex)
            {
                ex.ToString();
            }


        }
        /// <summary>
        /// Finds the three swipe-refresh containers, one per tab, and attaches the handlers. A pull
        /// on any tab asks the view model to reload the same deliveries list.
        /// </summary>
        public void InitComponents()
        {
            ShippingDeliveryRefreshLL   = FindViewById<SwipeRefreshLayout>(Resource.Id.ShippingDeliveryTab_RefreshView);
            DeliveryOrderRefreshLL      = FindViewById<SwipeRefreshLayout>(Resource.Id.Order_Delivery_Tab_RefreshView);
            ClosedOrderListRefreshLL    = FindViewById<SwipeRefreshLayout>(Resource.Id.Closed_Delivery_Tab_RefreshView);

            ShippingDeliveryRefreshLL.Refresh += delegate
			{
                ((MedicineDeliveriesViewModel)this.ViewModel).GetMedicineDeliveriesList();
				// Cleared as soon as the reload call returns, which hides the refresh spinner.
				ShippingDeliveryRefreshLL.Refreshing = false;
			};
            DeliveryOrderRefreshLL.Refresh += delegate
			{
                ((MedicineDeliveriesViewModel)this.ViewModel).GetMedicineDeliveriesList();
				DeliveryOrderRefreshLL.Refreshing = false;
			};
            ClosedOrderListRefreshLL.Refresh += delegate
			{
                ((MedicineDeliveriesViewModel)this.ViewModel).GetMedicineDeliveriesList();
				ClosedOrderListRefreshLL.Refreshing = false;
			};

            helptext.Click += delegate
            {
                HelpPopup();
            };

            video.Click += delegate {

                Intent i = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://www.youtube.com/watch?v=cFQLmHCguGs"));
                StartActivity(i);
            };
        }

        /// <summary>
        /// Resets the shared tab index to the shipping tab, finishes this activity, then asks the
        /// view model to navigate home. Base back handling is never called.
        /// </summary>
        public override void OnBackPressed()
        {
            ApiConstants.PharmacyOrdersTabselected = 0;
            Finish();
            ((MedicineDeliveriesViewModel)this.ViewModel).HomeCommandClick();
        }

        /// <summary>
        /// Holds no tab state of its own and reads the static TabHost and specs, so it reflects
        /// whichever instance last ran OnCreate.
        /// </summary>
        class TabchangeListener : Java.Lang.Object, TabHost.IOnTabChangeListener
        {
            Activity activity;
            public TabchangeListener(MedicineDeliveriesView mdl)
            {
                activity = mdl;
            }

            public void OnTabChanged(string tabId)
            {
                // Compares the current tag instead of using the tabId argument. For example,
                // selecting ID_2 sets the index to 1, and any tag other than ID_1 or ID_2 falls
                // through to 2.
                if (MedicineDeliveriesView.tabHost.CurrentTabTag.Equals(MedicineDeliveriesView.spec1.Tag))
                {
                    ApiConstants.PharmacyOrdersTabselected = 0;
                }
                else if (MedicineDeliveriesView.tabHost.CurrentTabTag.Equals(MedicineDeliveriesView.spec2.Tag))
                {
                    ApiConstants.PharmacyOrdersTabselected = 1;
                }
                else
                {
                    ApiConstants.PharmacyOrdersTabselected = 2;
                }


            }
        }

    }
}
