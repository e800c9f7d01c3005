/*
 * Runs a screen of medicine schedules: it keeps an active list and an archived list read from the
 * local database, and it syncs schedule and prescription data from a web API. Each sync sends the
 * stored refresh time and then applies the returned inserts, updates and deletes to local tables.
 * Row actions (action bar, discontinue, delete, details) come in as messenger messages and run
 * through commands. Those commands hand the chosen schedule to other screens through static
 * ApiConstants fields, either by navigating or by raising static events that a view can handle.
 * After a data change, the lists are reloaded and the help and video flags are recomputed: an
 * empty list shows help content and a video flag, and a non-empty one hides them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Models;
using Newtonsoft.Json.Linq;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Platform;
using CynoRex.Messengers;
using MvvmCross.Plugins.Messenger;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.PCLUtils;

namespace CynoRex.ViewModels.Schedules
{
	public class SchedulesViewModel : MvxViewModel
	{
		/// <summary>
		/// Supplies the stored last-refresh rows, keyed by an API id, whose date goes into sync
		/// requests as RefreshDateTime, and it stores the new date after a sync.
		/// </summary>
		readonly ILastRefreshDBServices _lastrefreshDBServices;
		readonly IDoctorInfoApiServices _DoctorInfoAPIservices;
		public IUserDoctorDBServices _UserDoctorDbServices;
		/// <summary>
		/// Filled once by GetLoginDetails in the constructor. Both sync methods read element 0 for
		/// UserId. GetMyPrescriptionsAsync reads it before its try block, so a login row must exist
		/// before that method is called.
		/// </summary>
		List<userlogindetails> logindetails = new List<userlogindetails>();

		readonly IMyScheduleMedicineApiServices _SchedulesInfoAPIservices;

		/// <summary>
		/// All four messenger fields get the same injected messenger. Each is kept apart only so it
		/// pairs with its own subscription token below.
		/// </summary>
		readonly IMvxMessenger _messengerAction;
		readonly IMvxMessenger _messengerdiscontinue;
		readonly IMvxMessenger _messengerdelete;
		readonly IMvxMessenger _messengerDetails;
		readonly IMyScheduleMedicineDBServices _SchedulesInfoDBservices;
		readonly IUserInfoDBServices _userinfoDBservices;
		/// <summary>
		/// Screen key passed to GethelpcontentbyScreen. The first returned row's Helpcontent is
		/// shown whenever a list is empty, so that lookup must return at least one row.
		/// </summary>
		int Helpid = 15;

		readonly IJalriVikApiServices _jalriVikapiservices;
		readonly IJalriVikDBServices _jalriVikdbservices;

		/// <summary>
		/// Holds the last prescription sync response and is replaced on every
		/// GetMyPrescriptionsAsync call.
		/// </summary>
		public GetMyMedicinesPrescriptionListModel MyMedicinePrescriptionfromapi = new GetMyMedicinesPrescriptionListModel();

		/// <summary>
		/// Local copy of the selected schedule id. GetScheds reloads it from
		/// ApiConstants.ScheduleID, so the static field is the value that counts.
		/// </summary>
		int SchedID;
		string _HelpTextActive;
		/// <summary>
		/// Set to the help content when the active list is empty and to "" when it has rows. The
		/// setter raises the change notification.
		/// </summary>
		public string HelpTextActive
		{
			get { return _HelpTextActive; }
			set { _HelpTextActive = value; RaisePropertyChanged(() => HelpTextActive); }
		}

		string _HelpTextArchive;
		public string HelpTextArchive
		{
			get { return _HelpTextArchive; }
			set { _HelpTextArchive = value; RaisePropertyChanged(() => HelpTextArchive); }
		}

		bool _HelpActive;
		/// <summary>
		/// True when the active list has rows. VideoAct is set to its opposite in every refresh
		/// branch.
		/// </summary>
		public bool helpAct
		{
			get { return _HelpActive; }
			set { _HelpActive = value; RaisePropertyChanged(() => helpAct); }
		}

		bool _HelpArchive;
		public bool helpArc
		{
			get { return _HelpArchive; }
			set { _HelpArchive = value; RaisePropertyChanged(() => helpArc); }

		}

		bool _VideoActive;
		public bool VideoAct
		{
			get { return _VideoActive; }
			set { _VideoActive = value; RaisePropertyChanged(() => VideoAct); }
		}

		bool _VideoArchive;
		public bool VideoArc
		{
			get { return _VideoArchive; }
			set { _VideoArchive = value; RaisePropertyChanged(() => VideoArc); }

		}

		MvxCommand _goBackToHome;
		public ICommand GoBackToHomeCommand
		{
			get
			{
				_goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
				return _goBackToHome;
			}
		}
		/// <summary>
		/// Clears the selected schedule and the archive flag first, so the next screen does not
		/// open with a stale selection. It then closes this view model and shows the main one.
		/// </summary>
		public void GoToHome()
		{
			ApiConstants.ScheduleID = 0;
			ApiConstants.IsArchivSche = false;
			Close(this);
			ShowViewModel<MainViewModel>();
		}

		MvxCommand _goBackToBackCommand;
		public ICommand GoBackToBackCommand
		{
			get
			{
				_goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyScheduleCommand);
				return _goBackToBackCommand;
			}
		}
		/// <summary>
		/// Same reset as GoToHome, but it only closes this view model, which leaves the user on the
		/// previous screen.
		/// </summary>
		public void BackToMyScheduleCommand()
		{
			ApiConstants.ScheduleID = 0;
			ApiConstants.IsArchivSche = false;
			Close(this);
		}

		MvxCommand _goallSchedules;
		public ICommand AllSchedulesClick
		{
			get
			{
				_goallSchedules = _goallSchedules ?? new MvxCommand(gotoallschedules);
				return _goallSchedules;
			}
		}
		/// <summary>
		/// Clears navigatingFrom and MyMedicineId so the schedule screen opens with no medicine
		/// preselected. This view model stays open underneath.
		/// </summary>
		public void gotoallschedules()
		{
			ApiConstants.navigatingFrom = "";
			ApiConstants.MyMedicineId = 0;
			ShowViewModel<MyScheduleMedicineViewModel>();
		}

		/// <summary>
		/// Tokens for the current subscriptions. The MvvmCross messenger holds subscriptions weakly
		/// by default, so a subscription lasts only as long as its token is kept in these fields.
		/// </summary>
		MvxSubscriptionToken _tokenAction;
		MvxSubscriptionToken _tokendiscontinue;
		MvxSubscriptionToken _tokendelete;
		MvxSubscriptionToken _tokenDetails;
		/// <summary>
		/// Stores the injected services and loads the login details. It does not subscribe to any
		/// messages; messengerMethods has to be called for the row actions to work.
		/// </summary>
		public SchedulesViewModel(IUserDoctorDBServices UserDoctorDbServices, IDoctorInfoApiServices DoctorInfoAPIservices, IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices, IUserInfoDBServices userinfoDBservices, ILastRefreshDBServices lastrefreshDBServices, IMyScheduleMedicineApiServices SchedulesInfoAPIservices, IMyScheduleMedicineDBServices SchedulesInfoDBservices, IMvxMessenger messenger)
		{
			this._lastrefreshDBServices = lastrefreshDBServices;
			_SchedulesInfoAPIservices = SchedulesInfoAPIservices;
			_SchedulesInfoDBservices = SchedulesInfoDBservices;
			_userinfoDBservices = userinfoDBservices;
			_jalriVikapiservices = jalriVikapiservices;
			_jalriVikdbservices = jalriVikdbservices;

			_DoctorInfoAPIservices = DoctorInfoAPIservices;
			_UserDoctorDbServices = UserDoctorDbServices;

			// Readonly fields are still null here, so each check passes and all four fields get
			// the same messenger.
			if (_messengerAction == null)
			{
				_messengerAction = messenger;
			}
			if (_messengerDetails == null)
			{
				_messengerDetails = messenger;
			}
			if (_messengerdiscontinue == null)
			{
				_messengerdiscontinue = messenger;
			}
			if (_messengerdelete == null)
			{
				_messengerdelete = messenger;
			}
			GetLoginDetails();
		}

		/// <summary>
		/// Any error is swallowed, which leaves logindetails as the empty list it started as.
		/// </summary>
		public void GetLoginDetails()
		{
			try
			{
				logindetails = _userinfoDBservices.GetUserLoginDetailsfromDB();
			}
			catch (Exception ex)
			{
				string error = ex.Message;
			}
		}

		/// <summary>
		/// Rebuilds the message subscriptions. First it drops any token this instance holds, each
		/// in its own try so one failure does not stop the rest. It then subscribes again.
		/// MoreClick is always subscribed. Discontinue, delete and details are subscribed only when
		/// the messenger has no subscription left for that message type. Example: if another
		/// instance still holds a delete subscription, the count is 1, so this instance ends with
		/// _tokendelete null and never runs DeleteClickCommand from a message. DeleteClick and
		/// DiscontinueScheduleClick call this again after a change.
		/// </summary>
		public void messengerMethods()
		{
			try
			{
				if (_tokenAction != null)
				{
					_messengerAction.Unsubscribe<MoreClickMessenger>(_tokenAction);
				}
				// The token is cleared even if Unsubscribe throws, so a failed unsubscribe is not
				// retried later.
				_tokenAction = null;
			}
			catch (Exception ex)
			{
			}
			try
			{
				if (_tokendiscontinue != null)
				{
					_messengerdiscontinue.Unsubscribe<DiscontinueSchedsClickMessenger>(_tokendiscontinue);
				}
				_tokendiscontinue = null;
			}
			catch (Exception ex)
			{
			}
			try
			{
				if (_tokendelete != null)
				{
					_messengerdelete.Unsubscribe<DeleteSchedsClickMessenger>(_tokendelete);
				}
				_tokendelete = null;
			}
			catch (Exception ex)
			{
			}
			try
			{
				if (_tokenDetails != null)
				{
					_messengerDetails.Unsubscribe<DetailsSchedsClickMessenger>(_tokenDetails);
				}
				_tokenDetails = null;
			}
			catch (Exception ex)
			{
			}

			try
			{
				// No count check here: an earlier MoreClick subscription by another instance
				// stays, and this one is added next to it.
				_tokenAction = _messengerAction.Subscribe<MoreClickMessenger>((message) =>
				{
					ActionBarClickCommand.Execute(message.schedulesList);
				});
			}
			catch (Exception ex)
			{
			}
			try
			{
				// Because this instance's own token was removed above, the count reflects only
				// other subscribers to this message type.
				if (_messengerdiscontinue.CountSubscriptionsFor<DiscontinueSchedsClickMessenger>() < 1)
				{
					_tokendiscontinue = _messengerdiscontinue.Subscribe<DiscontinueSchedsClickMessenger>((Discontinuemessage) =>
					{
						DiscontinueClickCommand.Execute(Discontinuemessage.DiscontinueScheds);
					});
				}
				else
				{
					// Subscribing and then unsubscribing at once leaves the messenger as it was.
					// The token is cleared so this instance holds nothing for this message.
					var messengeritem = _messengerdiscontinue.Subscribe<DiscontinueSchedsClickMessenger>((message) =>
					{
						DiscontinueClickCommand.Execute(message.DiscontinueScheds);
					});
					_messengerdiscontinue.Unsubscribe<DiscontinueSchedsClickMessenger>(messengeritem);
					_tokendiscontinue = null;
				}

			}
			catch (Exception ex)
			{
			}
			try
			{
				if (_messengerdelete.CountSubscriptionsFor<DeleteSchedsClickMessenger>() < 1)
				{
					_tokendelete = _messengerdelete.Subscribe<DeleteSchedsClickMessenger>((Deletemessage) =>
					{
						DeleteClickCommand.Execute(Deletemessage.DeleteSchedDetails);
					});
				}
				else
				{
					var messengeritem = _messengerdelete.Subscribe<DeleteSchedsClickMessenger>((Deletemessage) =>
					{
						DeleteClickCommand.Execute(Deletemessage.DeleteSchedDetails);
					});
					_messengerdelete.Unsubscribe<DeleteSchedsClickMessenger>(messengeritem);
					_tokendelete = null;
				}
			}
			catch (Exception ex)
			{
			}

			try
			{
				if (_messengerDetails.CountSubscriptionsFor<DetailsSchedsClickMessenger>() < 1)
				{
					_tokenDetails = _messengerDetails.Subscribe<DetailsSchedsClickMessenger>((Detailsmessage) =>
					{
						DetailsClickCommand.Execute(Detailsmessage.SchedDetails);
					});
				}
				else
				{
					var messengeritem = _messengerDetails.Subscribe<DetailsSchedsClickMessenger>((Detailsmessage) =>
					{
						DetailsClickCommand.Execute(Detailsmessage.SchedDetails);
					});
					_messengerDetails.Unsubscribe<DetailsSchedsClickMessenger>(messengeritem);
					_tokenDetails = null;
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Toggles a row's action bar. A row with its bar closed becomes the selection (for
		/// example, ScheduleId 7 goes into ApiConstants.ScheduleID). A row with its bar open clears
		/// the selection to 0. GetScheds then reloads both lists, so ActionBar is set to true only
		/// on the row matching the stored id, and with 0 it sets none.
		/// </summary>
		MvxCommand<scheduleslist> _ActionBarClickCommand;
		public ICommand ActionBarClickCommand
		{
			get
			{
				_ActionBarClickCommand = _ActionBarClickCommand ?? new MvxCommand<scheduleslist>(itemvalue =>
				{
					if (itemvalue.ActionBar == false)
					{
						SchedID = itemvalue.ScheduleId;
						ApiConstants.ScheduleID = SchedID;
						GetScheds();
					}
					else
					{
						SchedID = 0;
						ApiConstants.ScheduleID = 0;
						GetScheds();
					}
				});
				return _ActionBarClickCommand;
			}

		}

		/// <summary>
		/// Reloads both lists from the database through the property setters, which raise change
		/// notifications. It marks the selected row in either list, then sets the help and video
		/// flags from each list's count. It does not catch errors, so a failed help lookup goes
		/// back to the command that called it.
		/// </summary>
		public void GetScheds()
		{
			// Writing the backing field and raising the notification by hand does the same as the
			// FetchDataVisible setter.
			_FetchDataVisible = false; RaisePropertyChanged(() => FetchDataVisible);

			ActiveSchedulesList = MyScheduleMedicineDBServices.GetActiveschedulesListDB();
			InActiveSchedulesList = MyScheduleMedicineDBServices.GetInActiveschedulesListDB();

			SchedID = ApiConstants.ScheduleID;
			// ScheduleID 0 means nothing is selected, so both marking loops are skipped. The same
			// id is matched in both lists, and every matching row is flagged.
			if (SchedID > 0)
			{
				for (int i = 0; i < ActiveSchedulesList.Count; i++)
				{
					if (ActiveSchedulesList[i].ScheduleId == SchedID)
					{
						ActiveSchedulesList[i].ActionBar = true;
					}
				}
				for (int j = 0; j < InActiveSchedulesList.Count; j++)
				{
					if (InActiveSchedulesList[j].ScheduleId == SchedID)
					{
						InActiveSchedulesList[j].ActionBar = true;
					}
				}
			}
			if (ActiveSchedulesList.Count > 0)
			{
				VideoAct = false;
				HelpTextActive = "";
				helpAct = true;
			}
			else
			{
				VideoAct = true;
				helpAct = false;
				HelpTextActive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
			}

			if (InActiveSchedulesList.Count > 0)
			{
				HelpTextArchive = "";
				helpArc = true;
				VideoArc = false;
			}
			else
			{
				helpArc = false;
				VideoArc = true;
				HelpTextArchive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
			}
		}

		/// <summary>
		/// Stores "Discontinue" in FromAlert and the row's id in ScheduleID, then raises
		/// FabClickDone. The server call is in DiscontinueScheduleClick, which reads ScheduleID, so
		/// that value must stay set until then.
		/// </summary>
		MvxCommand<scheduleslist> _DiscontinueClickCommand;
		public ICommand DiscontinueClickCommand
		{
			get
			{
				_DiscontinueClickCommand = _DiscontinueClickCommand ?? new MvxCommand<scheduleslist>(itemvalue =>
				{
					ApiConstants.FromAlert = "Discontinue";
					ApiConstants.ScheduleID = itemvalue.ScheduleId;
					CallForView();
				});
				return _DiscontinueClickCommand;
			}
		}
		public void CallForView()
		{
			OnFabClickDone();
		}
		/// <summary>
		/// The event is static, so handlers are shared across all instances. The sender passed to
		/// them is the instance that raised it.
		/// </summary>
		public delegate void FabClickDoneEvent(object sender, EventArgs args);
		public static event FabClickDoneEvent FabClickDone;
		protected virtual void OnFabClickDone()
		{
			// Copying the delegate to a local first means a handler removed between the null check
			// and the call cannot cause a null invocation.
			var ev = FabClickDone;
			if (ev != null)
			{
				ev(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Same pattern as the discontinue command, but it sets FromAlert to "Delete" and raises
		/// DeleteClickDone. The server call is in DeleteClick.
		/// </summary>
		MvxCommand<scheduleslist> _DeleteClickCommand;
		public ICommand DeleteClickCommand
		{
			get
			{
				_DeleteClickCommand = _DeleteClickCommand ?? new MvxCommand<scheduleslist>(itemvalue =>
				{
					ApiConstants.FromAlert = "Delete";
					ApiConstants.ScheduleID = itemvalue.ScheduleId;
					DeleteCallView();
				});
				return _DeleteClickCommand;
			}
		}
		public void DeleteCallView()
		{
			OnDeleteClickDone();
		}
		public delegate void DeleteClickDoneEvent(object sender, EventArgs args);
		public static event DeleteClickDoneEvent DeleteClickDone;
		protected virtual void OnDeleteClickDone()
		{
			var ev = DeleteClickDone;
			if (ev != null)
			{
				ev(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// async void: callers cannot await it, and all its errors are caught here. It posts
		/// ApiConstants.ScheduleID to the delete endpoint. On success it removes the schedule from
		/// three local tables, reloads both lists, raises their notifications and rebuilds the
		/// subscriptions. A failed result shows the server's message, or a fixed fallback when that
		/// message is null or empty. With no connection it only shows a message.
		/// </summary>
		public async void DeleteClick()
		{
			try
			{
				var request = new JObject();
				request.Add("ScheduleID", ApiConstants.ScheduleID);

				ForgotPin objmed = new ForgotPin();

				var requestUris = ApiConstants.DeleteSchedulesbyScheduleID;

				if (Utils.CheckInternet().Result)
				{
					SuccessResult result = await CommonMethods.SaveDiscontinueSchedule(request, requestUris);

					if (result.IsSuccessful == true)
					{
						try
						{
							string Query = "Delete from scheduleslist where ScheduleId =" + ApiConstants.ScheduleID + "" + "";
							ApiConstants._gbconnection.Execute(Query);
							// The schedule id is matched against the MyMedicineId column of
							// Schedulemedicinedata, the same key DeleteScheList uses for this
							// table.
							string Query1 = "Delete from Schedulemedicinedata where MyMedicineId =" + ApiConstants.ScheduleID + "" + "";
							ApiConstants._gbconnection.Execute(Query1);
							string Query2 = "Delete from addmedicineschedule where ScheduleId =" + ApiConstants.ScheduleID + "" + "";
							ApiConstants._gbconnection.Execute(Query2);
						}
						catch (Exception ex)
						{
							string Errro = ex.Message;
						}
						// The success toast appears even when a local delete above failed, because
						// those errors are caught and dropped.
						ToastMessage("Schedules Deleted Successfully...");
						ApiConstants.navigatingFrom = "";
						// Assigning the backing fields skips the setters. The lists reach the view
						// only through the explicit RaisePropertyChanged calls further down.
						_ActiveSchedulesList = MyScheduleMedicineDBServices.GetActiveschedulesListDB();
						_InActiveSchedulesList = MyScheduleMedicineDBServices.GetInActiveschedulesListDB();
						if (_ActiveSchedulesList.Count > 0)
						{
							VideoAct = false; HelpTextActive = "";
							helpAct = true;
						}
						else
						{
							VideoAct = true;
							helpAct = false;
							HelpTextActive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
						}
						if (_InActiveSchedulesList.Count > 0)
						{
							HelpTextArchive = ""; helpArc = true; VideoArc = false;
						}
						else
						{
							helpArc = false; VideoArc = true;
							HelpTextArchive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
						}
						RaisePropertyChanged(() => ActiveSchedulesList);
						RaisePropertyChanged(() => InActiveSchedulesList);
						messengerMethods();
					}
					else if (result.ErrorMessage != null && result.ErrorMessage != "")
					{
						ToastMessage(result.ErrorMessage.ToString());
					}
					else
					{
						ToastMessage("Discontinue Failed, Please Try Again...");
					}
				}
				else
				{
					ToastMessage("Please Check Internet...");
				}
			}
			catch (Exception ex)
			{
				string error = ex.Message;
			}
		}
		/// <summary>
		/// async void with all errors caught here. It posts the selected ScheduleID to the
		/// discontinue endpoint. On success it marks the schedule 'Discontinued' with StatusID 3 in
		/// three local tables. It reloads the lists and rebuilds subscriptions only when
		/// navigatingFrom is "Schedules", and it clears that flag. From any other screen, only the
		/// tables change.
		/// </summary>
		public async void DiscontinueScheduleClick()
		{
			try
			{
				var request = new JObject();
				request.Add("ScheduleID", ApiConstants.ScheduleID);

				var requestUris = ApiConstants.DiscontinueSchedulesbyScheduleID;

				SuccessResult result = new SuccessResult();
				if (Utils.CheckInternet().Result)
				{
					result = await CynoRex.Services.WebApi.WebApiServices.DoctorInfoApiServices.DisContinueMedicine(request, requestUris);

					if (result.IsSuccessful == true)
					{
						try
						{
							// When ScheduleID is 0 or below, schID stays 0 and the updates below
							// target rows with id 0.
							int schID = 0;
							if (ApiConstants.ScheduleID > 0)
							{
								schID = ApiConstants.ScheduleID;
							}
							// The toast comes before the local updates, and each update below
							// swallows its own error, so the message does not show whether they
							// succeeded.
							ToastMessage("Discontinued Successfully...");
							try
							{
								var Query = "Update scheduleslist set MedicineStatusname='Discontinued'" + ",StatusID='" + 3 + "' where ScheduleId=" + schID + "";
								ApiConstants._gbconnection.Execute(Query);
							}
							catch (Exception ex)
							{
								string Errro = ex.Message;
							}
							try
							{
								// C# turns false into "False", so SkipView is stored as the text
								// 'False'. Here too the schedule id is matched against
								// MyMedicineId.
								var Query = "Update Schedulemedicinedata set MedicineStatusname='Discontinued'" + ",StatusID= '" + 3 + "' ,SkipView= '" + false + "' where MyMedicineId=" + schID + "";
								ApiConstants._gbconnection.Execute(Query);
							}
							catch (Exception ex)
							{
								string Errro = ex.Message;
							}
							try
							{
								var Query = "Update addmedicineschedule set MedicineStatusname='Discontinued'" + ",StatusID='" + 3 + "' where ScheduleId=" + schID + "";
								ApiConstants._gbconnection.Execute(Query);
							}
							catch (Exception ex)
							{
								string Errro = ex.Message;
							}
							if (ApiConstants.navigatingFrom == "Schedules")
							{
								ApiConstants.navigatingFrom = "";
								_ActiveSchedulesList = MyScheduleMedicineDBServices.GetActiveschedulesListDB();
								_InActiveSchedulesList = MyScheduleMedicineDBServices.GetInActiveschedulesListDB();
								if (_ActiveSchedulesList.Count > 0)
								{
									VideoAct = false;
									HelpTextActive = "";
									helpAct = true;
								}
								else
								{
									VideoAct = true;
									helpAct = false;
									HelpTextActive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
								}
								if (_InActiveSchedulesList.Count > 0)
								{
									HelpTextArchive = "";
									helpArc = true;
									VideoArc = false;
								}
								else
								{
									helpArc = false;
									VideoArc = true;
									HelpTextArchive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
								}
								RaisePropertyChanged(() => ActiveSchedulesList);
								RaisePropertyChanged(() => InActiveSchedulesList);
								messengerMethods();
							}
						}
						catch (Exception ex)
						{
							string Errro = ex.Message;
						}
					}
					else
					{
						ToastMessage("Please Check Internet...");
					}
				}
				else
				{
					ToastMessage("Please Check Internet...");
				}
			}
			catch (Exception ex)
			{
				string error = ex.Message;
			}
		}


		/// <summary>
		/// Stores both the schedule id and the medicine id in ApiConstants, then opens the detail
		/// screen, which reads them from there.
		/// </summary>
		MvxCommand<scheduleslist> _DetailsClickCommand;
		public ICommand DetailsClickCommand
		{
			get
			{
				_DetailsClickCommand = _DetailsClickCommand ?? new MvxCommand<scheduleslist>(itemvalue =>
				{
					ApiConstants.ScheduleID = itemvalue.ScheduleId;
					ApiConstants.MyMedicineId = itemvalue.MyMedicineId;
					ShowViewModel<MedSchedListViewModel>();
				});
				return _DetailsClickCommand;
			}
		}

		/// <summary>
		/// Backing field that DeleteClick, DiscontinueScheduleClick and GetSchedulesListAsync write
		/// directly, followed by a manual RaisePropertyChanged.
		/// </summary>
		List<scheduleslist> _ActiveSchedulesList = new List<scheduleslist>();
		public List<scheduleslist> ActiveSchedulesList
		{
			get { return _ActiveSchedulesList; }
			set
			{
				_ActiveSchedulesList = value; RaisePropertyChanged(() => ActiveSchedulesList);
			}
		}

		MvxCommand<scheduleslist> _ActiveSchedulesListClick;
		public ICommand ActiveOrdersListClick
		{
			get
			{
				_ActiveSchedulesListClick = _ActiveSchedulesListClick ?? new MvxCommand<scheduleslist>(GoToschedules);
				return _ActiveSchedulesListClick;
			}
		}

		/// <summary>
		/// A row with both dates non-empty opens NewmedSchedulesViewModel. A row with either date
		/// empty raises ItemClickDone for the view instead. A null date is not equal to "", so null
		/// dates take the first branch. Both branches store the two ids before leaving.
		/// </summary>
		public void GoToschedules(scheduleslist item)
		{
			if (item.StartDate != "" && item.EndDate != "")
			{
				ApiConstants.MyMedicineId = item.MyMedicineId;
				ApiConstants.ScheduleID = item.ScheduleId;
				ShowViewModel<NewmedSchedulesViewModel>();
			}
			else
			{
				ApiConstants.MyMedicineId = item.MyMedicineId;
				ApiConstants.ScheduleID = item.ScheduleId;
				MedicinesViewCall();
			}
		}

		List<scheduleslist> _InActiveSchedulesList = new List<scheduleslist>();
		public List<scheduleslist> InActiveSchedulesList
		{
			get { return _InActiveSchedulesList; }
			set { _InActiveSchedulesList = value; RaisePropertyChanged(() => InActiveSchedulesList); }
		}

		MvxCommand<scheduleslist> _InActiveSchedulesListClick;
		public ICommand InActiveOrdersListClick
		{
			get
			{
				_InActiveSchedulesListClick = _InActiveSchedulesListClick ?? new MvxCommand<scheduleslist>(GoToInactive);
				return _InActiveSchedulesListClick;
			}
		}

		/// <summary>
		/// Same routing as GoToschedules, applied to archived rows.
		/// </summary>
		public void GoToInactive(scheduleslist item)
		{
			if (item.StartDate != "" && item.EndDate != "")
			{
				ApiConstants.MyMedicineId = item.MyMedicineId;
				ApiConstants.ScheduleID = item.ScheduleId;
				ShowViewModel<NewmedSchedulesViewModel>();
			}
			else
			{
				ApiConstants.MyMedicineId = item.MyMedicineId;
				ApiConstants.ScheduleID = item.ScheduleId;
				MedicinesViewCall();
			}
		}

		/// <summary>
		/// Cleared after GetScheds and after a sync attempt; nothing in this class sets it to true.
		/// </summary>
		bool _FetchDataVisible;
		public bool FetchDataVisible
		{
			get { return _FetchDataVisible; }
			set { _FetchDataVisible = value; RaisePropertyChanged(() => FetchDataVisible); }
		}

		/// <summary>
		/// Sends the user id, "English" and the refresh date stored under API id 191. If any of the
		/// three returned lists has rows, it inserts the schedules, moves the refresh date forward,
		/// applies deletes and then updates, and reloads both lists. The return value is the
		/// insert's result. It returns false when nothing changed, when offline, or on any
		/// exception.
		/// </summary>
		public async Task<bool> GetSchedulesListAsync()
		{
			bool result = false;
			try
			{
				var schedupleslist = new List<scheduleslist>();
				var request = new JObject();
				request.Add("UserId", logindetails[0].userid);
				request.Add("LanguageType", "English");
				request.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(191)[0].lastupdateddate);

				var requestUris = ApiConstants.GetSchedulesList;
				if (Utils.CheckInternet().Result)
				{
					SchedulesModel SchedulesModel = await _SchedulesInfoAPIservices.GetSchedulesListFromApi(request, requestUris);
					// && binds tighter than ||, so each list's pair of tests is grouped, and any
					// one non-empty list is enough to enter.
					if (SchedulesModel.ObjSchedulesList.Count > 0 && SchedulesModel.ObjSchedulesList != null || SchedulesModel.ObjScheduleDeleteList.Count > 0 && SchedulesModel.ObjScheduleDeleteList != null || SchedulesModel.ObjScheduleUpdateList.Count > 0 && SchedulesModel.ObjScheduleUpdateList != null)
					{
						// Copies the stored row's name and id so UpdateLastRefresh writes to that
						// same row. Its date is filled only from a non-empty schedule list, and
						// only in that case is it saved.
						lastrefreshapi lastrefreshapi = new lastrefreshapi();
						lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(191)[0].apiname;
						lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(191)[0].id;
						if (SchedulesModel.ObjSchedulesList.Count > 0 && SchedulesModel.ObjSchedulesList != null)
						{
							lastrefreshapi.lastupdateddate = SchedulesModel.ObjSchedulesList[0].RefreshDateTime;
						}
						// Inserts run before deletes, so a schedule that appears in both the
						// insert list and the delete list ends up removed locally.
						result = await _SchedulesInfoDBservices.InsertSchedulelistAsync(SchedulesModel);
						if (SchedulesModel.ObjSchedulesList.Count > 0)
						{
							_lastrefreshDBServices.UpdateLastRefresh(lastrefreshapi);
						}
						try
						{
							if (SchedulesModel.ObjScheduleDeleteList.Count > 0)
							{
								DeleteScheList(SchedulesModel.ObjScheduleDeleteList);
							}
						}
						catch (Exception ex)
						{
							string Error = ex.Message;
						}
						try
						{
							if (SchedulesModel.ObjScheduleUpdateList.Count > 0)
							{
								UpdateScheList(SchedulesModel.ObjScheduleUpdateList);
							}
						}
						catch (Exception ex)
						{
							string Error = ex.Message;
						}

						_ActiveSchedulesList = MyScheduleMedicineDBServices.GetActiveschedulesListDB();
						_InActiveSchedulesList = MyScheduleMedicineDBServices.GetInActiveschedulesListDB();

						if (_ActiveSchedulesList.Count > 0)
						{
							VideoAct = false;
							HelpTextActive = "";
							helpAct = true;
						}
						else
						{
							VideoAct = true;
							helpAct = false;
							HelpTextActive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
						}
						if (_InActiveSchedulesList.Count > 0)
						{
							HelpTextArchive = "";
							helpArc = true;
							VideoArc = false;
						}
						else
						{
							helpArc = false;
							VideoArc = true;
							HelpTextArchive = _jalriVikdbservices.GethelpcontentbyScreen(Helpid)[0].Helpcontent.ToString();
						}
						_FetchDataVisible = false; RaisePropertyChanged(() => FetchDataVisible);
						RaisePropertyChanged(() => ActiveSchedulesList);
						RaisePropertyChanged(() => InActiveSchedulesList);
					}
					else
					{
						result = false;
						_FetchDataVisible = false;
						RaisePropertyChanged(() => FetchDataVisible);
					}
					SchedulesModel = null;
				}
				else
				{
					result = false;
					ToastMessage("Please connect to Internet...");
				}
			}
			catch (Exception ex)
			{
				result = false;
				string error = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// For each entry, deletes the schedule from four tables using bound ? parameters. Each
		/// delete has its own try, so a failure in one table does not stop the others.
		/// Schedulemedicinedata is matched on MyMedicineId using the schedule id. It returns true
		/// even when the list is empty or some deletes failed, and false only if the loop itself
		/// throws. Example: two entries run eight deletes.
		/// </summary>
		public bool DeleteScheList(IList<ObjScheduleDeleteList> delschlist)
		{
			bool issuccess = false;
			try
			{
				for (int i = 0; i < delschlist.Count; i++)
				{
					try
					{
						string Query = "Delete from scheduleslist where ScheduleId = ?";
						ApiConstants._gbconnection.Execute(Query, delschlist[i].ScheduleId);
					}
					catch (Exception ex)
					{
						string Errro1 = ex.Message;
					}
					try
					{
						string Query = "Delete from Schedulemedicinedata where MyMedicineId = ?";
						ApiConstants._gbconnection.Execute(Query, delschlist[i].ScheduleId);
					}
					catch (Exception ex)
					{
						string Errro2 = ex.Message;
					}
					try
					{
						string Query = "Delete from addmedicineschedule where ScheduleId = ?";
						ApiConstants._gbconnection.Execute(Query, delschlist[i].ScheduleId);
					}
					catch (Exception ex)
					{
						string Errro3 = ex.Message;
					}
					try
					{
						string Query = "Delete from addmedicinescheduleRxTimings where ScheduleId = ?";
						ApiConstants._gbconnection.Execute(Query, delschlist[i].ScheduleId);
					}
					catch (Exception ex)
					{
						string Errro3 = ex.Message;
					}
				}
				issuccess = true;
			}
			catch (Exception ex)
			{
				string Error = ex.Message;
				issuccess = false;
			}
			return issuccess;
		}

		/// <summary>
		/// The scheduleslist update is outside any inner try. If it throws, the loop stops, later
		/// entries are skipped and false is returned. Failures on the other two tables are
		/// swallowed. ActiveStatus is written into StatusID.
		/// </summary>
		public bool UpdateScheList(IList<ObjScheduleUpdateList> updaschlist)
		{
			bool issuccess = false;
			try
			{
				for (int i = 0; i < updaschlist.Count; i++)
				{
					string Query = "update scheduleslist set MedicineStatusname=? , StatusID =? where ScheduleId = ?";
					ApiConstants._gbconnection.Execute(Query, updaschlist[i].StatusName, updaschlist[i].ActiveStatus, updaschlist[i].ScheduleId);
					try
					{
						// The bool is joined into the SQL text, so SkipView is reset to 'False'
						// while the other values are bound.
						string Query1 = "update Schedulemedicinedata set MedicineStatusname=? , StatusID= ? , SkipView='" + false + "' where MyMedicineId= ?";
						ApiConstants._gbconnection.Execute(Query1, updaschlist[i].StatusName, updaschlist[i].ActiveStatus, updaschlist[i].ScheduleId);
					}
					catch (Exception ex)
					{
						string Errro2 = ex.Message;
					}
					try
					{
						string Query2 = "update addmedicineschedule set MedicineStatusname= ?, StatusID= ? where ScheduleId= ?";
						ApiConstants._gbconnection.Execute(Query2, updaschlist[i].StatusName, updaschlist[i].ActiveStatus, updaschlist[i].ScheduleId);
					}
					catch (Exception ex)
					{
						string Errro3 = ex.Message;
					}

				}
				issuccess = true;
			}
			catch (Exception ex)
			{
				string Error = ex.Message;
				issuccess = false;
			}
			return issuccess;
		}

		/// <summary>
		/// Raises the static ItemClickDone event. GoToschedules and GoToInactive use this path for
		/// rows missing a date.
		/// </summary>
		public void MedicinesViewCall()
		{
			OnItemClickDone();
		}
		public delegate void ItemClickDoneEvent(object sender, EventArgs args);
		public static event ItemClickDoneEvent ItemClickDone;
		protected virtual void OnItemClickDone()
		{
			var ev = ItemClickDone;
			if (ev != null)
			{
				ev(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Resolves IErrorReporter from the MvvmCross container on every call, so it must be
		/// registered before any message is shown. Every user-facing message in this class goes
		/// through here.
		/// </summary>
		public void ToastMessage(string error)
		{
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}

		MvxCommand _AddNewSchedule;
		public ICommand GoAddNewSchedule
		{
			get
			{
				_AddNewSchedule = _AddNewSchedule ?? new MvxCommand(GoToAddNewSchedule);
				return _AddNewSchedule;
			}
		}
		/// <summary>
		/// Clears the ids and IsNavigationFrom so the new-schedule screen starts with nothing
		/// selected.
		/// </summary>
		public void GoToAddNewSchedule()
		{
			ApiConstants.ScheduleID = 0;
			ApiConstants.MyMedicineId = 0;
			ApiConstants.IsNavigationFrom = "";
			ShowViewModel<NewScheduleViewModel>();
		}

		/// <summary>
		/// Like the schedule sync, but it uses the refresh row under API id 149 and builds the
		/// request outside the try. Any of five non-empty lists triggers processing: the
		/// prescriptions are inserted, the refresh date is moved forward from the first
		/// prescription, and then prescription deletes, prescription updates and attachment deletes
		/// run, each guarded by its own try. ObjMyPrescriptionAttachmentsList only counts toward
		/// that entry test. The return value is the insert's result, or false on no changes, no
		/// connection or an exception.
		/// </summary>
		public async Task<bool> GetMyPrescriptionsAsync()
		{
			bool result = false;
			var request = new JObject();
			request.Add("UserId", logindetails[0].userid);
			request.Add("LanguageType", "English");
			request.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(149)[0].lastupdateddate);

			var requestUris = ApiConstants.GetMyMedicinePrescription;

			if (Utils.CheckInternet().Result)
			{
				try
				{
					MyMedicinePrescriptionfromapi = await _DoctorInfoAPIservices.GetUserMyPrescriptionsListDetailsbyUserIDFromAPIAsync(request, requestUris);

					if (MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0 || MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList != null && MyMedicinePrescriptionfromapi.ObjMyPrescriptionAttachmentsList.Count > 0 || MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0 || MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0 || MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0)
					{
						lastrefreshapi lastrefreshapi = new lastrefreshapi();
						lastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(149)[0].apiname;
						lastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(149)[0].id;
						result = await _UserDoctorDbServices.InsertMyPrescriptionsbyUserIdListAsync(MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList);
						if (MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList != null && MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList.Count > 0)
						{
							lastrefreshapi.lastupdateddate = MyMedicinePrescriptionfromapi.ObjMyMedicinePrescriptionList[0].RefreshDateTime;
							_lastrefreshDBServices.UpdateLastRefresh(lastrefreshapi);
						}

						try
						{
							if (MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList != null)
							{
								DeletePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionDeleteList);
							}
						}
						catch (Exception ex)
						{
							string Error = ex.Message;
						}

						try
						{
							if (MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList.Count > 0 && MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList != null)
							{
								UpdatePresList(MyMedicinePrescriptionfromapi.objMyPrescriptionUpdateList);
							}
						}
						catch (Exception ex)
						{
							string Error = ex.Message;
						}

						try
						{
							if (MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList.Count > 0 && MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList != null)
							{
								DeletePrePhotoList(MyMedicinePrescriptionfromapi.objPreAttachmentDeleteList);
							}
						}
						catch (Exception ex)
						{
							string Error = ex.Message;
						}

					}
					else
					{
						result = false;
					}
				}
				catch (Exception ex)
				{
					result = false;
					string error = ex.Message;
				}
			}
			else
			{
				result = false;
				ToastMessage("Please Check Internet...");
			}
			return result;
		}

		/// <summary>
		/// IsSuccess turns true only after a delete runs, so an empty list returns false, unlike
		/// DeleteScheList. A throw stops the loop and returns false, and deletes already done stay
		/// done.
		/// </summary>
		public bool DeletePrePhotoList(IList<ObjPreAttachmentDeleteList> prephotolist)
		{
			bool IsSuccess = false;
			try
			{
				for (int i = 0; i < prephotolist.Count; i++)
				{
					string Query = "delete from uploadprescriptionattachments where prescriptionattachmentid = ?";
					ApiConstants._gbconnection.Execute(Query, prephotolist[i].UploadPrescriptionAttachmentId);
					IsSuccess = true;
				}
			}
			catch (Exception ex)
			{
				string Error = ex.Message;
				IsSuccess = false;
			}
			return IsSuccess;
		}

		/// <summary>
		/// For each entry, removes the prescription and its attachments, passing the entry's
		/// MyMedicineId as the PrescriptionID key. An empty list returns false, and a throw stops
		/// the loop and returns false.
		/// </summary>
		public bool DeletePresList(IList<ObjMyPrescriptionDeleteList> preslist)
		{
			bool IsSuccess = false;
			try
			{
				for (int i = 0; i < preslist.Count; i++)
				{
					string Query = "delete from mymedicineprescription where PrescriptionID = ?";
					ApiConstants._gbconnection.Execute(Query, preslist[i].MyMedicineId);
					string Query1 = "delete from uploadprescriptionattachments where prescriptionid = ?";
					ApiConstants._gbconnection.Execute(Query1, preslist[i].MyMedicineId);
					IsSuccess = true;
				}
			}
			catch (Exception ex)
			{
				string Error = ex.Message;
				IsSuccess = false;
			}
			return IsSuccess;
		}

		/// <summary>
		/// Writes the status name and StatusID for each prescription, matched by PrescriptionID
		/// using the entry's MyMedicineId. An empty list returns false, and the first failure stops
		/// the loop and returns false.
		/// </summary>
		public bool UpdatePresList(IList<ObjMyPrescriptionUpdateList> preslist)
		{
			bool IsSuccess = false;
			try
			{
				for (int i = 0; i < preslist.Count; i++)
				{
					string Query = "update mymedicineprescription set PrescriptionStatusName = ?, StatusID= ? where PrescriptionID = ?";
					ApiConstants._gbconnection.Execute(Query, preslist[i].PrescriptionStatusName, preslist[i].StatusID, preslist[i].MyMedicineId);
					IsSuccess = true;
				}
			}
			catch (Exception ex)
			{
				string Error = ex.Message;
				IsSuccess = false;
			}
			return IsSuccess;
		}
	}
}
