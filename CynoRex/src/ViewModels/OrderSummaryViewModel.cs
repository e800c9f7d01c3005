using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// The summary of a medicine order before it is sent to the chosen pharmacies: the medicines of the
    /// prescription in ApiConstants.MyMedicineId (deleted and inactive ones left out, as the pharmacy list
    /// picks them), the pharmacies ticked there and the delivery address, picked from the favourite
    /// addresses. Next hands the medicines on in ApiConstants.jaMedicineListAfter; a single pharmacy is
    /// asked on its own, and the popup that follows the request offers the others.
    /// </summary>
    public class OrderSummaryViewModel : MvxViewModel
    {
        public List<addmedicineschedule> MedicineList { get; } = UserDoctorDBServices.getmyrxregularrxsoswithMIdForPharmacy(ApiConstants.MyMedicineId)
            .Where(x => x.StatusID != (int)StatusType.Delete).Where(x => x.StatusID != (int)StatusType.Inactive).ToList();

        public List<ObjPharmacyDetailsList> SelectedPharmacies
        {
            get { return ApiConstants.SelectedPharmacyList; }
        }

        public string DeliveryAddress
        {
            get { return ApiConstants.FinalAddress; }
        }

        private MvxCommand _DeliveryAddressCommand;
        public ICommand DeliveryAddressCommand
        {
            get
            {
                // Not from the pharmacy list: the favourite picked is the delivery address, not a place to search from.
                _DeliveryAddressCommand = _DeliveryAddressCommand ?? new MvxCommand(() =>
                {
                    ApiConstants.FromPharmacyList = "";
                    ShowViewModel<FavouritesListViewModel>();
                });
                return _DeliveryAddressCommand;
            }
        }

        private MvxCommand _NextCommand;
        public ICommand NextCommand
        {
            get
            {
                _NextCommand = _NextCommand ?? new MvxCommand(Next);
                return _NextCommand;
            }
        }

        public void Next()
        {
            ApiConstants.jaMedicineListAfter = new JArray(MedicineList.Select(m => new JObject
            {
                { "MedicineRequestID", 0 }, { "MedicineID", m.MyRxRegularId }, { "MedicineName", m.MedicineName },
                { "MedicinePrescriptionID", m.MyMedicineId }, { "UpdatedBy", m.UserId },
            }));
            if (SelectedPharmacies.Count == 1)
            {
                ApiConstants.PharmacyIDtemp = SelectedPharmacies[0].PharmacyID;
                ApiConstants.isCallingFromPharmacyList = "";
            }
            ShowViewModel<SkipOTCMedicineViewModel>();
        }
    }
}
