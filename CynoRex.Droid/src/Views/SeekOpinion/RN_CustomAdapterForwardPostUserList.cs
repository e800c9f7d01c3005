/*
 * RecyclerView adapter that lists the members of a discussion thread, each with a photo or letter
 * avatar, a name, an admin badge, a call button and a remove button. OnBindViewHolder decides
 * which buttons show by comparing each row with the logged-in user read from the local database
 * and with the thread creator id held in ApiConstants. The remove button opens a confirmation
 * dialog, and its Yes button awaits DeleteMemberServiceCall. That call posts the removal to the
 * web API and, on success, reopens the thread's post screen and finishes the current activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android;
using Android.Views;
using Android.Widget;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Models.WebApiModelAsync;
using Android.Support.V7.Widget;
using System.Collections.Generic;
using CynoRex.PCLUtils;
using CynoRex.Services;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using CynoRex.Services.WebApi.WebApiServices;
using Android.Provider;
using Newtonsoft.Json;

namespace CynoRex.Droid.Views.SeekOpinion
{
	public class RN_CustomAdapterForwardPostUserList: RecyclerView.Adapter
	{
		/// <summary>
		/// The host activity supplies resources for the avatar lookup and builds the dialog. It
		/// also starts the dial and post-screen intents, and it is finished after a successful
		/// removal.
		/// </summary>
		Activity context;
		private List<forwardpostuserlist> items = new List<forwardpostuserlist>();
		/// <summary>
		/// Thread title, passed back as the Title extra when the post screen is reopened after a
		/// removal.
		/// </summary>
		string st_title;
		string ThreadOwner;
		public RN_CustomAdapterForwardPostUserList (Activity _context, List<forwardpostuserlist> _items, string _title)
		{
			context = _context;
			items = _items;
			st_title = _title;
		}

		public override int ItemCount {
			get { return items.Count; }
		}


		/// <summary>
		/// Inflates one member row and caches its five child views in a MyView, so binding does not
		/// search the layout again.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var itemview = LayoutInflater.From(parent.Context).Inflate(CynoRex.Droid.Resource.Layout.RN_CustomAdapterForwardPostUserList, parent, false);
			var Imgv_UserPhoto = itemview.FindViewById<ImageView> (Resource.Id.Imgv_UserPhoto);
			var tv_username = itemview.FindViewById<TextView> (Resource.Id.tv_username);
			var Imgv_Admin = itemview.FindViewById<LinearLayout> (Resource.Id.Imgv_Admin);
			var Imgv_Phone = itemview.FindViewById<LinearLayout> (Resource.Id.Imgv_Phone);
			var Imgv_Delete = itemview.FindViewById<LinearLayout> (Resource.Id.Imgv_Delete);
			return new MyView (itemview) {
				Imgv_UserPhoto = Imgv_UserPhoto,
				tv_username = tv_username,
				Imgv_Admin = Imgv_Admin,
				Imgv_Phone = Imgv_Phone,
				Imgv_Delete = Imgv_Delete
			};
		}

		/// <summary>
		/// Sets each row's visibility, avatar, name and click handlers from the member at this
		/// position. Any exception in the body is caught and ignored, so the row keeps whatever had
		/// been set before the failure.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			MyView vh = holder as MyView;
			var item = items[position];
			// The first stored login record is taken as the current user, and it is read again for
			// every bound row.
			List<userlogindetails> userLogDetails = UserInfoDBServices.GetUserLoginDetailsfromDB_static ();
			try {
				//Owner...
				if(item.userid==userLogDetails[0].userid){
					vh.Imgv_Delete.Visibility = ViewStates.Gone;
					vh.Imgv_Phone.Visibility = ViewStates.Gone;
				} else {
					vh.Imgv_Delete.Visibility = ViewStates.Visible;
					vh.Imgv_Phone.Visibility = ViewStates.Visible;
				}
				if (item.Owner == "Yes") {
					vh.Imgv_Admin.Visibility = ViewStates.Visible;
				}else{
					vh.Imgv_Admin.Visibility = ViewStates.Gone;
				}

				// Only a viewer who created the thread can remove other members, and on those rows
				// the admin badge is hidden even when Owner is "Yes". Example: a creator viewing
				// member B sees phone and delete but no badge. A non-creator viewing the same row
				// sees phone, a badge only if B's Owner is "Yes", and no delete.
				if(ApiConstants.RN_ThreadCreatedBy==userLogDetails[0].userid.ToString()){
					if(item.userid==userLogDetails[0].userid){
						vh.Imgv_Delete.Visibility = ViewStates.Gone;
					} else {
						vh.Imgv_Delete.Visibility = ViewStates.Visible;
						vh.Imgv_Admin.Visibility = ViewStates.Gone;
					}
				} else {
					vh.Imgv_Delete.Visibility = ViewStates.Gone;
				}

				//diaplaying image
				try{
					// A non-empty thumbnail string is treated as a URI for the photo. If it is
					// null or empty, or setting it throws, the code falls back to a drawable named
					// after the lower-cased first letter of the username. Example: "Maria" looks
					// up drawable "m", and GetIdentifier returns 0 if no such drawable exists.
					if(item.thumbnailbytes !=null){
						if (item.thumbnailbytes.Length > 0 && item.thumbnailbytes != null && item.thumbnailbytes != "") {
							vh.Imgv_UserPhoto.SetImageURI (Android.Net.Uri.Parse(item.thumbnailbytes));
						} else {
							//for user name
							try{
								if(!item.username.Equals(null) || !item.username.Equals("")){
									// An empty username makes Substring throw, and the catch
									// leaves the previous image in place.
									int resourceId=context.Resources.GetIdentifier(item.username.Substring(0,1).ToLower(), "drawable", context.PackageName);
									vh.Imgv_UserPhoto.SetImageResource(resourceId);
								}
							}catch(Exception ex){
								ex.ToString ();
							}
						}
					} else {
						//for user name
						try{
							if(!item.username.Equals(null) || !item.username.Equals("")){
								int resourceId=context.Resources.GetIdentifier(item.username.Substring(0,1).ToLower(), "drawable", context.PackageName);
								vh.Imgv_UserPhoto.SetImageResource(resourceId);
							}
						}catch(Exception ex){
							ex.ToString ();
						}
					}
				}catch(Exception ex){
					ex.ToString ();
					//for user name
					try{
						if(!item.username.Equals(null) || !item.username.Equals("")){
							int resourceId=context.Resources.GetIdentifier(item.username.Substring(0,1).ToLower(), "drawable", context.PackageName);
							vh.Imgv_UserPhoto.SetImageResource(resourceId);
						}
					}catch(Exception ex2){
						ex2.ToString ();
					}
				}

				if (item.username != null) {
					vh.tv_username.Text = item.username.ToString ();
				}

				//calling to the selected person...
				if (vh.PhoneClick != null) vh.Imgv_Phone.Click -= vh.PhoneClick;
				vh.PhoneClick = (object sender, EventArgs e) => {
					// The number is the country code and mobile number joined as strings, e.g.
					// "+44" and "7700900123" give "tel:+447700900123". ActionDial only opens the
					// dialer and does not place the call.
					string calling_num = item.CountryCode +item.mobilenumber;
					Android.Net.Uri number = Android.Net.Uri.Parse("tel:"+calling_num);
					Intent dial = new Intent(Intent.ActionDial, number);
					context.StartActivity(dial);
				};
				vh.Imgv_Phone.Click += vh.PhoneClick;

				if (vh.DeleteClick != null) vh.Imgv_Delete.Click -= vh.DeleteClick;
				// The lambda captures this row's item, so the dialog acts on the member shown when
				// the row was bound.
				vh.DeleteClick = (object sender, EventArgs e) => {
					DeleteExitMemberOpenQuitDialog(item.threadid,item.userid,item.RoleID);
				};
				vh.Imgv_Delete.Click += vh.DeleteClick;

			} catch (Exception ex) {
				ex.ToString ();
			}
		}

		/// <summary>
		/// Builds a Yes/No confirmation; the empty button delegates exist only so that both buttons
		/// are created.
		/// </summary>
		async void DeleteExitMemberOpenQuitDialog(int threadid,int selecteduser,int roleid)
		{
			Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder (this.context);
			dialog.SetTitle ("Do you want delete this member from the discussion?");
			dialog.SetPositiveButton ("Yes", delegate {
				//ok action
			});
			dialog.SetNegativeButton ("No", delegate {
				//cancel action
			}); 
			Android.App.AlertDialog alert = dialog.Create ();
			alert.Show ();
			// GetButton returns the buttons only after Show, which is why the real handlers are
			// attached here. Each handler dismisses the dialog itself, and Yes does so only after
			// the API call completes.
			Button alertOk = alert.GetButton ((int)DialogButtonType.Positive);
			Button alertCancel = alert.GetButton ((int)DialogButtonType.Negative);
			alertOk.Click += async delegate {
				//perform task with the okbutton
				bool callapi=await DeleteMemberServiceCall(threadid,selecteduser,roleid);
				alert.Dismiss ();
			};
			alertCancel.Click += delegate {
				System.Console.WriteLine("I will dismiss now!");
				alert.Dismiss ();
			}; 
		}

		/// <summary>
		/// Posts a removal request for one member and reports whether it succeeded. It returns
		/// false, with no request and no toast, when Utils.CheckInternet reports no connection.
		/// </summary>
		public async Task<bool> DeleteMemberServiceCall(int rnthreadid,int userid,int roleid)
		{
			bool isrequestsuccess = false;
			DeleteThreadResponseModel _todaythreadresponsemodel = new DeleteThreadResponseModel ();

			bool IsConnected = await Utils.CheckInternet ();
			if (IsConnected) {
				string apisubURL = ApiConstants.ExitMemberFromGroupByHimself;

				// Request body, e.g.
				// {"ThreadID":12,"UserID":34,"RoleID":2,"EntityType":"Removed"}, sent to the
				// ExitMemberFromGroupByHimself endpoint.
				JObject o = new JObject();
				o.Add("ThreadID",rnthreadid);
				o.Add("UserID",userid);
				o.Add("RoleID",roleid);
				o.Add("EntityType","Removed");

				_todaythreadresponsemodel = await TodayThreadApiServices.DeletePostResponseModelAPIAsync (o, apisubURL);
				List<userlogindetails> userLogDetails = UserInfoDBServices.GetUserLoginDetailsfromDB_static ();
				if (_todaythreadresponsemodel.IsSuccessful) {
					//perform toast...
					try {
						// Closes the existing post screen held in a static field; a failure here
						// is ignored so the refresh below still runs.
						RNPostByThreadView.mContext.Finish();
					} catch (Exception ex) {
						ex.Message.ToString ();
					}

					isrequestsuccess = true;
					// Reopens the post screen for the same thread and current user, then finishes
					// the host activity so the member list is rebuilt.
					var intent=new Android.Content.Intent(context,typeof(RNPostByThreadView));
					intent.PutExtra ("Title", st_title);
					intent.PutExtra ("ThreadID", rnthreadid);
					intent.PutExtra ("UserID", userLogDetails[0].userid);
					context.StartActivity(intent);
					context.Finish();
					// If SuccessMessage cannot be shown, the fixed text "Member Removed" is used
					// instead.
					try {
						Toast.MakeText (context, _todaythreadresponsemodel.SuccessMessage.ToString(), ToastLength.Long).Show ();
					} catch (Exception ex) {
						ex.ToString ();
						Toast.MakeText (context, "Member Removed", ToastLength.Long).Show ();
					}
				} else {
					isrequestsuccess = false;
					//management failed....
					try {
						// The server's error text is preferred; a null or empty one falls back to
						// a generic retry message.
						if (_todaythreadresponsemodel.ErrorMessage != null && _todaythreadresponsemodel.ErrorMessage != "") {
							Toast.MakeText (context, _todaythreadresponsemodel.ErrorMessage.ToString(), ToastLength.Long).Show ();
						} else {
							Toast.MakeText (context, "Member Deleting Failed, Please Try Again...", ToastLength.Long).Show ();
						}
					} catch (Exception ex) {
						ex.ToString ();
						Toast.MakeText (context, "Member Deleting Failed, Please Try Again...", ToastLength.Long).Show ();
					}
				}
			} else {
				isrequestsuccess = false;
			}

			return isrequestsuccess;
		}




		/// <summary>
		/// Row holder that keeps the views found in OnCreateViewHolder and the click handlers
		/// currently attached, so they can be detached on rebind.
		/// </summary>
		public class MyView : RecyclerView.ViewHolder
		{
			public View view;
			public TextView tv_username;
			public ImageView Imgv_UserPhoto;
			public LinearLayout Imgv_Admin;
			public LinearLayout Imgv_Phone;
			public LinearLayout Imgv_Delete;
			public EventHandler PhoneClick;
			public EventHandler DeleteClick;
			public MyView(View mview):base(mview)
			{
				view = mview;
			}
		}
	}
}
