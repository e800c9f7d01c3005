/*
 * Backs a screen listing saved favourite addresses, loading them from the local database at
 * construction and refreshing them from the web API on demand through GetFavourites. Deleting is a
 * two-step flow: a DeleteFavouritelistClickMessenger message runs DeleteFavouritelistClick, which
 * stores the chosen ID in ApiConstants.FavId and raises the static DialogBox event;
 * DeleteFavouritesFromApi then posts the deletion and, on success, removes the local row and
 * reloads the list. Selecting a favourite writes address fields into shared static ApiConstants
 * state and closes the view. Display names are normalised after each load so that entries with
 * AddressTypeID 4 show their NewAddressName.
 */
using System;
using System.Collections.Generic;
using CynoRex.Messengers;
using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using PCLStorage;
using System.Windows.Input;
using MvvmCross.Platform;
using CynoRex.ViewModels.Base;
using CynoRex.Models.WebApiModelAsync;
using System.Net.Http;
using Newtonsoft.Json;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using Newtonsoft.Json.Linq;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.ViewModels
{
    public class FavouritesListViewModel : MvxViewModel
    {
        private MvxCommand _goBackToHome;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        public IPharmacyApiService iPharmacyApiService;
        public IPharmacyDBServices iPharmacyDBServices;
        private readonly IUserInfoDBServices _userInfoDBservices;
        /// <summary>
        /// Filled by GetLoginDetails in the constructor; GetFavourites reads element 0, so an empty
        /// list makes it throw and return false through its catch.
        /// </summary>
        List<userlogindetails> logindetails = new List<userlogindetails>();

        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Holds the delete subscription; MvvmCross messenger subscriptions stay alive only while
        /// their token is referenced.
        /// </summary>
        MvxSubscriptionToken _tokenDeletenow;
        private MvxCommand<myfavourites> _DeleteFavouritelistClick;

        List<myfavourites> _getMyfavourites = new List<myfavourites>();
        private MvxCommand<myfavourites> _getMyfavouritesSelect;
        private bool _FetchDataVisible;
        #region GoBackToHome command & method
        private MvxCommand _goBackToBackCommand;
        public ICommand GoBackToHomeCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                _goBackToHome = _goBackToHome ?? new MvxCommand(GoToHome);
                return _goBackToHome;
            }
        }

        public void GoToHome()
        {
            ShowViewModel<MainViewModel>();
        }

        public ICommand GoBackToBackCommand
        {
            get
            {
                _goBackToBackCommand = _goBackToBackCommand ?? new MvxCommand(BackToMyScheduleCommand);
                return _goBackToBackCommand;
            }
        }

        public void BackToMyScheduleCommand()
        {
            // Closes this view model, returning to the previous screen rather than navigating to
            // MainViewModel.
            Close(this);
        }
        #endregion

        private MvxCommand _AddFavouritesCommand;
        public ICommand AddFavouritesCommand
        {
            get
            {
                _AddFavouritesCommand = _AddFavouritesCommand ?? new MvxCommand(() => ShowViewModel<AddFavouritesViewModel>());
                return _AddFavouritesCommand;
            }
        }

        public FavouritesListViewModel(ILastRefreshDBServices ilastrefreshDBServices, IMvxMessenger messenger,
            IUserInfoDBServices userInfoDBservices, IPharmacyApiService _IPharmacyApiService, IPharmacyDBServices _IPharmacyDBServices)
        {
            _lastrefreshDBServices = ilastrefreshDBServices;
            iPharmacyApiService = _IPharmacyApiService;
            iPharmacyDBServices = _IPharmacyDBServices;
            _userInfoDBservices = userInfoDBservices;
            GetLoginDetails();
            // GetFavouritesFromDB is async void, so the constructor returns before the list is
            // loaded; the list arrives later through the GetMyfavourites setter.
            GetFavouritesFromDB();
             // Sets the field directly, so the change notification is raised by hand on the next
             // line.
             _FetchDataVisible = false;
            RaisePropertyChanged(() => FetchDataVisible);

            // The readonly field is still null on a new instance, so the injected messenger is
            // always stored here.
            if (_messenger == null)
            {
                _messenger = messenger;
            }
        }
        public delegate void DialogEvent(object sender, EventArgs args);
        /// <summary>
        /// Static, so every handler attached to it hears DialogBox raised by any instance; the
        /// sender argument identifies the raising view model.
        /// </summary>
        public static event DialogEvent DialogBox;
        protected virtual void OnDialogBox()
        {
            // The null check stops the raise from throwing when nothing has subscribed.
            if (DialogBox != null)
                DialogBox(this, EventArgs.Empty);
        }
        public void Viewcall()
        {
            OnDialogBox();
        }

        /// <summary>
        /// Adds at most one subscriber for the delete message across instances: with count 0 this
        /// instance subscribes and keeps its token, but with count 1 from another instance it
        /// subscribes and immediately unsubscribes, ending with no subscription.
        /// </summary>
        public void MessengerMethod()
        {
            try
            {
                // Any exception from unsubscribing is swallowed, so the token is still cleared on
                // the next line.
                if (_tokenDeletenow != null)
                {
                    _messenger.Unsubscribe<DeleteFavouritelistClickMessenger>(_tokenDeletenow);
                }
                _tokenDeletenow = null;
            }
            catch (Exception)
            {
            }
            if (_messenger.CountSubscriptionsFor<DeleteFavouritelistClickMessenger>() < 1)
            {
                _tokenDeletenow = _messenger.Subscribe<DeleteFavouritelistClickMessenger>((message) =>
                {
                    // Messenger calls.
                    DeleteFavouritelistClick.Execute(message.FavourtlistDetails);

                });
            }
            else
            {
                _tokenDeletenow = _messenger.Subscribe<DeleteFavouritelistClickMessenger>((message) =>
                {
                    // Messenger calls.
                    DeleteFavouritelistClick.Execute(message.FavourtlistDetails);

                });
                _messenger.Unsubscribe<DeleteFavouritelistClickMessenger>(_tokenDeletenow);
                _tokenDeletenow = null;
            }
        }

        public ICommand DeleteFavouritelistClick
        {
            get
            {
                _DeleteFavouritelistClick = _DeleteFavouritelistClick ?? new MvxCommand<myfavourites>
                (
                    (itemvalue) =>
                    {
                        // Blocks synchronously on the connectivity check task.
                        if (Utils.CheckInternet().Result)
                        {

                            // The command does not delete anything itself; it only records the ID
                            // in shared static state for whichever DialogBox handler continues the
                            // flow.
                            ApiConstants.FavId = itemvalue.FavouritesID;


                            Viewcall();
                        }
                        else
                        {
                            // Without a connection no dialog is raised and FavId is left
                            // unchanged.
                            ReportError("Please Check Internet...");
                        }
                    });
                return _DeleteFavouritelistClick;
            }
        }
        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
        /// <summary>
        /// Returns true only when the API reports success; with no connection it returns false
        /// without reporting anything, and exceptions are reported with a generic message. The
        /// request body carries a fixed language and refresh date, and is sent through the
        /// pharmacy-list service method to the DeleteFavourites URI.
        /// </summary>
        public async Task<bool> DeleteFavouritesFromApi(int favouritesID)
        {
            bool result = false;
            string _uri = ApiConstants.DeleteFavourites;
            JObject json = new JObject();
            json.Add("FavouritesID", favouritesID);
            json.Add("LanguageType", "English");
            json.Add("RefreshDateTime", "2016-01-01");
            PharmacyModel responce = new PharmacyModel();
            try
            {
                if (Utils.CheckInternet().Result)
                {
                    responce = await iPharmacyApiService.GetMyPharmacyListFromApi(json, _uri);
                    if (responce.IsSuccessful == true)
                    {
                        result = true;
                        // Not awaited, because the local delete is async void; the true result can
                        // be returned before the row is removed and the list reloaded.
                        DeleteFavouritesFromLocalDB(favouritesID);
                    }
                    else
                    {
                        ReportError("Failed to Delete" + responce.ErrorMessage);
                    }


                }
            }
            catch (Exception ex)
            {
                string error = ex.Message.ToString();
                ReportError("Deleting Failed, Please Try Again...");
            }
            return result;
        }
        private async void DeleteFavouritesFromLocalDB(int favouritesID)
        {
            try
            {
                // Removes the myfavourites row keyed by favouritesID, then reloads the whole list
                // from the database.
                ApiConstants._gbconnection.Delete<myfavourites>(favouritesID);
                GetMyfavourites = await iPharmacyDBServices.getMyfavouritesDetailsFromDB();
                // The success message goes through the same error-reporter channel used for
                // failures.
                ReportError("Deleted Successfully...");
            }
            catch (Exception ex)
            {
                string error = ex.Message.ToString();
            }
        }

        public void GetLoginDetails()
        {

            logindetails = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }

        public List<myfavourites> GetMyfavourites
        {
            get { return _getMyfavourites; }
            set
            {
                _getMyfavourites = value;
                // Raising the change lets bound views pick up a new list; edits made to items
                // after assignment raise nothing from this class.
                RaisePropertyChanged(() => GetMyfavourites);
            }
        }
        public ICommand GetMyfavouritesSelect
        {
            get
            {
                _getMyfavouritesSelect = _getMyfavouritesSelect ??
                                            new MvxCommand<myfavourites>(GetMyfavouritesClick);
                return _getMyfavouritesSelect;
            }
        }
        public bool FetchDataVisible
        {
            get { return _FetchDataVisible; }
            set
            {
                _FetchDataVisible = value;
                RaisePropertyChanged(() => FetchDataVisible);
            }
        }
        /// <summary>
        /// The branch depends on an exact match of ApiConstants.FromPharmacyList against "Yes".
        /// That branch clears cached pharmacy tables and lists before pointing the pharmacy search
        /// at the item; the other branch fills the delivery address.
        /// </summary>
        public void GetMyfavouritesClick(myfavourites item)
        {
            if (ApiConstants.FromPharmacyList == "Yes")
            {
                ApiConstants.Google_LocalityforPharmacy = "";
                ApiConstants.Google_PlaceIDforDelivery = "";
                ApiConstants._gbconnection.Execute("Delete from pharmacydetails");
                ApiConstants._gbconnection.Execute("Delete from pharmacyofferdetails");
                ApiConstants.RefineAddress = item.AddressTypeName;
                ApiConstants.Google_PlaceforPharmacy = item.AddressTypeName;
                ApiConstants.Google_PlaceIDforPharmacy = item.GooglePlaceID;
                ApiConstants.PharmacydetailsListConstant.Clear();
                ApiConstants.SelectedPharmacyList.Clear();
                ApiConstants.jaPharmacyIds.Clear();

                ApiConstants.Addlocatin = "p";
                Close(this);
            }
            else
            {
                ApiConstants.Google_PlaceIDforDelivery = "";
                ApiConstants.FinalAddress = item.Address;
                // The two parts are joined with no separator, so Address "12 Main St" and
                // AddressName "Home" give "12 Main StHome".
                ApiConstants.DeliveryToAdress = item.Address + item.AddressName;
                // The chained assignment gives both delivery place-ID fields the item's
                // GooglePlaceID.
                ApiConstants.Google_PlaceIDforDelivery = ApiConstants.GooglePalceIdForFinalAddress = item.GooglePlaceID;
                // Addlocatin is set to "p" here only when the item's Address is the empty string.
                if (ApiConstants.FinalAddress == "")
                {
                    ApiConstants.Addlocatin = "p";
                }
                Close(this);
            }
        }

        public async void GetFavouritesFromDB()
        {

            // The list is assigned first, so the display-name edits below change the items in
            // place after the property change has already been raised.
            GetMyfavourites = await iPharmacyDBServices.getMyfavouritesDetailsFromDB();

            if (GetMyfavourites.Count > 0)
            {

                for (int i = 0; i < GetMyfavourites.Count; i++)
                {
                    // AddressTypeID 4 entries show NewAddressName; every other entry keeps its
                    // AddressTypeName.
                    if (GetMyfavourites[i].AddressTypeID == 4)
                    {
                        GetMyfavourites[i].AddressTypeName = GetMyfavourites[i].NewAddressName;
                    }
                    else
                    {
                        GetMyfavourites[i].AddressTypeName = GetMyfavourites[i].AddressTypeName;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the API returns at least one item, the insert reports success and
        /// the reloaded list is non-empty. It reports an error only when there is no connection;
        /// any exception, such as missing login or refresh rows, yields false.
        /// </summary>
        public async Task<bool> GetFavourites()
        {

            bool result = false;
            try
            {
                List<myfavourites> _getMyfavouritesList = new List<myfavourites>();

                JObject json = new JObject();
                json.Add("UserID", logindetails[0].userid);
                json.Add("LanguageType", "English");
                // Sends the stored refresh date for API ID 174, the same value that is advanced
                // after a successful fetch.
                json.Add("RefreshDatetime", _lastrefreshDBServices.SelectWithApiID(174)[0].lastupdateddate);
                string _uri = ApiConstants.GetFavourites;

                if (Utils.CheckInternet().Result)
                {

                    FavouritesModel objFavouritesModel = await iPharmacyApiService.GetMyFavoritiesListFromApi(json, _uri);

                    // When the API returns no items, the local rows and the refresh marker are
                    // left untouched.
                    if (objFavouritesModel.ObjFavouritesList.Count > 0)
                    {
                        result = await iPharmacyDBServices.InsertMyFavouritesListFromDB(objFavouritesModel);
                        GetMyfavourites = await iPharmacyDBServices.getMyfavouritesDetailsFromDB();

                        lastrefreshapi objlastrefreshapi = new lastrefreshapi();
                        objlastrefreshapi.apiname = _lastrefreshDBServices.SelectWithApiID(174)[0].apiname;
                        objlastrefreshapi.id = _lastrefreshDBServices.SelectWithApiID(174)[0].id;
                        // The new refresh marker comes from the first returned item, so the next
                        // call sends that date.
                        objlastrefreshapi.lastupdateddate = objFavouritesModel.ObjFavouritesList[0].RefreshDatetime;
                        _lastrefreshDBServices.UpdateLastRefresh(objlastrefreshapi);

                        if (GetMyfavourites.Count > 0)
                        {
                            // Applies the same display-name rule as GetFavouritesFromDB to the
                            // freshly reloaded list.
                            for (int i = 0; i < GetMyfavourites.Count; i++)
                            {
                                if (GetMyfavourites[i].AddressTypeID == 4)
                                {
                                    GetMyfavourites[i].AddressTypeName = GetMyfavourites[i].NewAddressName;
                                }
                                else
                                {
                                    GetMyfavourites[i].AddressTypeName = GetMyfavourites[i].AddressTypeName;
                                }
                            }
                        }
                        else
                        {
                            result = false;
                        }

                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                    ReportError("Please Check Internet...");
                }
            }
            catch (Exception ex)
            {
                result = false;
                string error = ex.Message.ToString();
            }
            return result;
        }
    }

}
