using System;
using System.Threading.Tasks;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Medicines;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Editing of the regular medicine in ApiConstants.MyRxRegularId: its start date, mode of use,
    /// timings and photo. The view keeps the edited values in ApiConstants (AddMedicineForScheduledate,
    /// RadioButonTextforschedulemedicine, JARxTimings, ObjrxTimingsList, AddmedicineImageBytes); the
    /// rest is the stored medicine.
    /// </summary>
    public class ScheduledMedicineEditViewModel : ScheduledMedicineViewModel
    {
        /// <summary>
        /// The edit view's own photo event, apart from the one of the medicine screen beneath it.
        /// </summary>
        public static new event ClickDoneEvent callingFromPhotosView;
        /// <summary>
        /// Raised when the edit is left, so the view clears its timing list.
        /// </summary>
        public static event ClickDoneEvent CallingForView;
        /// <summary>
        /// Raised after a saved edit, so the view also closes the screens that showed the old values.
        /// </summary>
        public static event ClickDoneEvent CallingForCloseView;

        public new void CallingForPhotos()
        {
            callingFromPhotosView?.Invoke(this, EventArgs.Empty);
        }

        public void BackToMyDoctorsCommand()
        {
            ClearEdit();
            Close(this);
        }

        /// <summary>
        /// The timing row tapped in the view has already set TimingnavigatingFrom, MasterType and
        /// the timing id, so the timings screen comes back here.
        /// </summary>
        public void GotoCustomTimingslayoutfromview()
        {
            ApiConstants.FromSettingsMed = false;
            ShowViewModel<UserCustomTimingspopupViewModel>();
        }

        /// <summary>
        /// Runs the add screen's medicine rules on the edited medicine; ShowErrorfromMed holds the
        /// message, or "" when the medicine may be saved.
        /// </summary>
        public void ValidateMedicineWOImage()
        {
            ApiConstants.ShowErrorfromMed = AddMedicineforScheduleViewModel.ValidateMedicine(EditedMedicine());
        }

        public Task<bool> UpdateMedicine()
        {
            return Update(false);
        }

        /// <summary>
        /// The same update for a medicine opened from a schedule: the schedule is sent with it.
        /// </summary>
        public Task<bool> UpdateMedicineNewMethod()
        {
            return Update(true);
        }

        private addmedicineschedule EditedMedicine()
        {
            addmedicineschedule medicine = UserDoctorDBServices.getrxandRegularIDfrommedicineAM(ApiConstants.MyRxRegularId)[0];
            medicine.MedicineStartDate = ApiConstants.AddMedicineForScheduledate != "" ? ApiConstants.AddMedicineForScheduledate : MedicinesStaticFields.MedStartDate;
            medicine.IsSos = ApiConstants.RadioButonTextforschedulemedicine == "SOS";
            medicine.MedicineName = medicine.MedicineName ?? "";
            medicine.Dosage = medicine.Dosage ?? "";
            medicine.Duration = medicine.Duration ?? "";
            medicine.SosText = medicine.SosText ?? "";
            return medicine;
        }

        private async Task<bool> Update(bool fromSchedule)
        {
            addmedicineschedule medicine = EditedMedicine();
            string ErrorMessage = AddMedicineforScheduleViewModel.ValidateMedicine(medicine);
            if (ErrorMessage != "")
            {
                ReportError(ErrorMessage);
                return false;
            }
            int userid = UserInfoDBServices.GetUserLoginDetailsfromDB_static()[0].userid;
            JObject Myrxsoslist = new JObject();
            Myrxsoslist.Add("MyRxRegularId", medicine.MyRxRegularId);
            Myrxsoslist.Add("MyRxSosId", medicine.MyRxSosId);
            Myrxsoslist.Add("MyMedicineId", medicine.MyMedicineId);
            Myrxsoslist.Add("UserId", userid);
            Myrxsoslist.Add("RxTypeId", medicine.RxTypeId);
            Myrxsoslist.Add("MedicineName", medicine.MedicineName);
            Myrxsoslist.Add("PowerValue", medicine.PowerUomIdValue);
            Myrxsoslist.Add("PowerUomId", medicine.PowerUomId);
            Myrxsoslist.Add("Dosage", medicine.Dosage);
            Myrxsoslist.Add("DosageuomId", medicine.DosageuomId);
            Myrxsoslist.Add("MedicineStartDate", medicine.MedicineStartDate);
            Myrxsoslist.Add("Duration", medicine.Duration);
            Myrxsoslist.Add("DurationUomId", medicine.DurationUomId);
            Myrxsoslist.Add("MedicineFrequencyId", medicine.MedicineFrequencyId);
            Myrxsoslist.Add("IsSos", medicine.IsSos);
            Myrxsoslist.Add("UpdatedBy", userid);
            Myrxsoslist.Add("SosText", medicine.SosText);
            Myrxsoslist.Add("ByteStream", ApiConstants.AddmedicineImageBytes);
            Myrxsoslist.Add("objMyRxTimingsList", ApiConstants.JARxTimings);
            Myrxsoslist.Add("StatusID", "1");

            JObject jo = new JObject();
            jo.Add("MyMedicineId", medicine.MyMedicineId);
            if (fromSchedule)
                jo.Add("ScheduleId", ApiConstants.ScheduleID);
            jo.Add("objMyRxRegularRxSosList", new JArray(Myrxsoslist));

            if (!Utils.CheckInternet().Result)
            {
                ReportError("Please Check Internet...");
                return false;
            }
            SuccessResult res = await DoctorInfoApiServices.SaveMedicineNewSchedule(jo, ApiConstants.UpdateMyMedicinesAndPrescriptionsInMedicinePrescription);
            if (res == null || !res.IsSuccessful)
            {
                ReportError(res != null && res.ErrorMessage != null && res.ErrorMessage != "" ? res.ErrorMessage : "Medicine Updating Failed, Please Try Again...");
                return false;
            }
            if (fromSchedule)
                await GetMyMedicineListAsync();
            else
                await GetMyMedicinelistbyId();
            ClearEdit();
            CallingForCloseView?.Invoke(this, EventArgs.Empty);
            Close(this);
            return true;
        }

        private void ClearEdit()
        {
            ApiConstants.AddmedicineImageBytes = null;
            ApiConstants.AddMedicineForScheduledate = "";
            ApiConstants.RadioButonTextforschedulemedicine = "";
            ApiConstants.ObjrxTimingsListChecked.Clear();
            ApiConstants.JARxTimingsChecked.Clear();
            ApiConstants.JARxTimings.Clear();
            CallingForView?.Invoke(this, EventArgs.Empty);
        }
    }
}
