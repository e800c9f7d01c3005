/*
 * Shows the current user's large profile image. The constructor at once loads the first login row
 * and that user's personal-details rows, exposing the first row's large thumbnail bytes as
 * EditProfileBytes and the whole list for binding. PhotoByteArray and Photo are bindable holders
 * that this class never fills. The static callingFromPhotosView event lets other code notify
 * subscribers, and GotoMenuview closes this screen and opens MainViewModel.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;

namespace CynoRex.ViewModels.Menu
{
    public class ProfileLargeimgViewModel: MvxViewModel
    {
        #region Creation of variable
        private readonly IUserInfoDBServices _userInfoDetailsDBservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        public UserPersonalDetailsList UserPersnalDetailsFromAPI = new UserPersonalDetailsList();
        List<userlogindetails> Logindetails = new List<userlogindetails>();
        byte[] _ProfileBytes;
        byte[] _photoByteArry;
        string _photo;
        #endregion

        public ProfileLargeimgViewModel(IUserInfoDBServices userInfoDetailsDBservices,
                                      ILastRefreshDBServices lastrefreshDBServices
            )
        {
            _userInfoDetailsDBservices = userInfoDetailsDBservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            // Loading runs inside the constructor, so a failed database read ends construction
            // with an exception.
            GetdataFromDb();
        }
        public void ReportError(string error)
        {
            // Resolves the reporter from the MvvmCross container on every call instead of keeping
            // it in a field.
            var service = Mvx.Resolve<CynoRex.IErrorReporter>();
            service.ReportError(error);
        }

        public void GetdataFromDb()
        {

            Logindetails = UserInfoDBServices.GetUserLoginDetailsfromDB_static();
            // Writes the backing field without a notification; both notifications are raised
            // together at the end. With no login rows, the [0] index throws.
            _userpersonaldetailslist = UserInfoDBServices.SelectUserPersonalDetails_n(Logindetails[0].userid);
            if (_userpersonaldetailslist.Count > 0)
            {
                // With no personal rows, EditProfileBytes keeps its previous value, which is null
                // on first load.
                _ProfileBytes = _userpersonaldetailslist[0].LargethumbnailbytesArray;

            }

            RaisePropertyChanged(() => EditProfileBytes);
            RaisePropertyChanged(() => userpersonaldetailslist);
        }

        #region ProfileBytes
        public byte[] EditProfileBytes
        {
            get
            {
                return _ProfileBytes;
            }
            set
            {
                _ProfileBytes = value;
                RaisePropertyChanged(() => EditProfileBytes);
            }
        }

        private List<userpersonaldetails> _userpersonaldetailslist = new List<userpersonaldetails>();
        public List<userpersonaldetails> userpersonaldetailslist
        {
            get { return _userpersonaldetailslist; }
            set
            {
                _userpersonaldetailslist = value;
                RaisePropertyChanged(() => userpersonaldetailslist);

            }
        }
        #endregion

        #region Event to check loader value and dismiss the popup view
        /// <summary>
        /// Static, so every instance raises to the same subscriber list, and handlers stay attached
        /// until they are removed.
        /// </summary>
        public static event ClickDoneEvent callingFromPhotosView;
        public delegate void ClickDoneEvent(object sender, EventArgs args);
        protected virtual void OnCalForPhotos()
        {
            if (callingFromPhotosView != null)
                callingFromPhotosView(this, EventArgs.Empty);

        }
        public void CallingForPhotos()
        {
            OnCalForPhotos();
        }
        #endregion


        #region Upload Image

        public byte[] PhotoByteArray
        {
            get
            {
                return _photoByteArry;
            }
            set
            {
                _photoByteArry = value;
                RaisePropertyChanged(() => PhotoByteArray);
            }
        }

        public string Photo
        {
            get
            {
                return _photo;
            }
            set
            {
                _photo = value;
                RaisePropertyChanged(() => Photo);
            }
        }

        #endregion
        public void GotoMenuview()
        {
            // Closes this view model before showing MainViewModel, so it does not stay in the
            // navigation stack.
            Close(this);
            ShowViewModel<ViewModels.Base.MainViewModel>();
        }

    }

}
