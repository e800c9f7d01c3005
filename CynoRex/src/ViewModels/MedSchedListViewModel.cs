using System.Collections.Generic;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.ViewModels.Medicines;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// The medicines of the schedule in ApiConstants.ScheduleID. The screens it opens work on that
    /// schedule through navigatingFrom "MediSchedule": the add screen saves a medicine into it, the
    /// medicine screen reads the medicine from the local tables.
    /// </summary>
    public class MedSchedListViewModel : MvxViewModel
    {
        private List<addmedicineschedule> _medicines = new List<addmedicineschedule>();
        public List<addmedicineschedule> Medicines
        {
            get { return _medicines; }
            set { _medicines = value; RaisePropertyChanged(() => Medicines); }
        }

        public override void Start()
        {
            GetMedicinesAsync();
        }

        /// <summary>
        /// Fetches the schedule's medicines into the local tables and lists them from there.
        /// </summary>
        public async Task<bool> GetMedicinesAsync()
        {
            JObject jo = new JObject();
            jo.Add("ScheduleId", ApiConstants.ScheduleID);
            jo.Add("LanguageType", "English");
            jo.Add("RefreshDateTime", "2016-01-01");
            var medicines = await DoctorInfoApiServices.GetMyMedicineListFromAPIAsyncStatic(jo, ApiConstants.GetMedicinesByScheduleID);
            bool stored = medicines != null && medicines.IsSuccessful && await UserDoctorDBServices.InsertMyMedicineDBAync(medicines, await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyMedicFolder"));
            Medicines = await UserDoctorDBServices.GetMedicineByScheduleId(ApiConstants.ScheduleID);
            return stored;
        }

        public IMvxCommand AddMedicine
        {
            get { return new MvxCommand(AddMedicineExecuted); }
        }
        private void AddMedicineExecuted()
        {
            ApiConstants.navigatingFrom = "MediSchedule";
            ShowViewModel<AddMedicineforScheduleViewModel>();
        }

        /// <summary>
        /// Opens one medicine; an SOS medicine is stored locally under 9999 plus its MyRxSosId, so
        /// only its SOS id is handed on.
        /// </summary>
        public IMvxCommand MedicineClick
        {
            get { return new MvxCommand<addmedicineschedule>(MedicineClickExecuted); }
        }
        private void MedicineClickExecuted(addmedicineschedule item)
        {
            ApiConstants.navigatingFrom = "MediSchedule";
            ApiConstants.IsNavigationFrom = "MediSchedule";
            ApiConstants.FromMedList = false;
            ApiConstants.MyMedicineId = item.MyMedicineId;
            ApiConstants.MyRxRegularId = item.IsSos ? 0 : item.MyRxRegularId;
            ApiConstants.MyRxSosId = item.MyRxSosId;
            ApiConstants.ModeofUse = item.IsSos ? "SOS" : "Regular";
            ApiConstants.MedicineStatusName = item.StatusID;
            ShowViewModel<ScheduledMedicineViewModel>();
        }
    }
}
