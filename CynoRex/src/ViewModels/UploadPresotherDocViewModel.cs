/*
 * Lets the user choose a doctor from the locally stored list while uploading a prescription, or go
 * and add a new one. Choosing a doctor writes that doctor's id and title into static ApiConstants
 * fields for other screens to read. The add command marks where the doctor search was opened from
 * before navigating to it.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models;
using Newtonsoft.Json.Linq;
using CynoRex.Validations;
using MvvmCross.Platform;
using CynoRex.ViewModels.Prescriptions;

namespace CynoRex.ViewModels
{
    public class UploadPresotherDocViewModel : MvxViewModel
    {
        private readonly IUserInfoApiServices _userInfoAPIservices;
        private readonly ILastRefreshDBServices _lastrefreshDBServices;
        private readonly IUserDoctorDBServices _userDoctorDetailsDBServices;

        #region Property
        List<MasterDataModel> _Doctoritems = new List<MasterDataModel>();
        public List<MasterDataModel> Doctors
        {
            get { return _Doctoritems; }
            set
            {
                _Doctoritems = value;
                RaisePropertyChanged(() => Doctors);
            }
        }
        MasterDataModel _DoctorSelect = new MasterDataModel();
        public MasterDataModel DoctorSelect
        {
            get { return _DoctorSelect; }
            set
            {
                _DoctorSelect = value;
                RaisePropertyChanged(() => DoctorSelect);
                // Every assignment, including the first one a binding makes, overwrites the shared
                // UploadPrescriptionDoctorID and UploadPrescriptionDoctorName. Assigning null
                // throws here when .id is read.
                CynoRex.PCLUtils.ApiConstants.UploadPrescriptionDoctorID = _DoctorSelect.id;
                CynoRex.PCLUtils.ApiConstants.UploadPrescriptionDoctorName = _DoctorSelect.title;
            }
        }
        #endregion

        #region MvxCommands
        IMvxCommand _goAddNewDoctorCommand;
        public System.Windows.Input.ICommand GoAddNewDoctorCommand
        {
            get
            {
                _goAddNewDoctorCommand = _goAddNewDoctorCommand ?? new MvxCommand(GoAddNewDoctor);
                return _goAddNewDoctorCommand;
            }
        }
        /// <summary>
        /// The flag is set before navigating, so it already reads "Yes" when
        /// MyDoctorsSearchViewModel is created.
        /// </summary>
        public void GoAddNewDoctor()
        {
            ApiConstants.DoctorCheckedFromUploadPrescriptionOtherDoctors = "Yes";
            ShowViewModel<MyDoctorsSearchViewModel>();
        }
        #endregion

        #region Methods

        /// <summary>
        /// The doctor list is written to the backing field directly, so no PropertyChanged event is
        /// raised for Doctors during construction.
        /// </summary>
        public UploadPresotherDocViewModel(IUserDoctorDBServices UserDoctorDetailsDBServices, ILastRefreshDBServices lastrefreshDBServices, IUserInfoApiServices userUserInfoAPIservices)
        {

            _userInfoAPIservices = userUserInfoAPIservices;
            _lastrefreshDBServices = lastrefreshDBServices;
            _userDoctorDetailsDBServices = UserDoctorDetailsDBServices;
            _Doctoritems = _userDoctorDetailsDBServices.getuserdoctorlistfromDBforReports();


        }
        #endregion
    }
}
