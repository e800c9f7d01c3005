using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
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
    /// One medicine of a schedule or of a prescription. The medicine is the one named by
    /// ApiConstants.MyMedicineId, MyRxRegularId and MyRxSosId; the view reads it from the local
    /// tables, and this view model deletes, discontinues or refreshes it.
    /// </summary>
    public class ScheduledMedicineViewModel : MvxViewModel
    {
        public delegate void ClickDoneEvent(object sender, EventArgs args);
        /// <summary>
        /// Raised through CallingForPhotos once the view has handed over a cropped photo.
        /// </summary>
        public static event ClickDoneEvent callingFromPhotosView;
        public void CallingForPhotos()
        {
            callingFromPhotosView?.Invoke(this, EventArgs.Empty);
        }

        private string _imageUrl;
        public string ImageUrl
        {
            get { return _imageUrl; }
            set { _imageUrl = value; RaisePropertyChanged(() => ImageUrl); }
        }

        private byte[] _photoByteArray;
        public byte[] PhotoByteArray
        {
            get { return _photoByteArray; }
            set { _photoByteArray = value; RaisePropertyChanged(() => PhotoByteArray); }
        }

        /// <summary>
        /// The reason is asked for, and the request sent, by the discontinue screen, which reads
        /// the same ApiConstants ids.
        /// </summary>
        public void DiscontinueMedicine()
        {
            ShowViewModel<DiscontinueMedicineViewModel>();
        }

        /// <summary>
        /// The doctors' findings about this medicine, as the report's screen opens those of a report.
        /// </summary>
        public void InvestigationView()
        {
            ApiConstants.FAIMedID = ApiConstants.MyRxRegularId;
            ShowViewModel<FAIMedicineViewModel>();
        }

        /// <summary>
        /// Deletes the medicine on the server, then its local rows, and leaves the screen.
        /// </summary>
        public async void MedicineDeleteCommand()
        {
            JObject jPostData = new JObject();
            jPostData.Add("MyMedicineID", ApiConstants.MyMedicineId);
            jPostData.Add("MyRxRegularID", ApiConstants.MyRxRegularId);
            jPostData.Add("MyRxSOSID", ApiConstants.MyRxSosId);
            if (!Utils.CheckInternet().Result)
            {
                ReportError("Please Check Internet...");
                return;
            }
            SuccessResult result = await DoctorInfoApiServices.DisContinueMedicine(jPostData, ApiConstants.DeleteMedicine);
            if (result != null && result.IsSuccessful)
            {
                if (ApiConstants.MyRxRegularId > 0)
                {
                    ApiConstants._gbconnection.Execute("Delete from addmedicineschedule where MyRxRegularId = ?", ApiConstants.MyRxRegularId);
                    ApiConstants._gbconnection.Execute("Delete from Schedulemedicinedata where MyRxRegularId = ?", ApiConstants.MyRxRegularId);
                }
                else
                {
                    ApiConstants._gbconnection.Execute("Delete from addmedicineschedule where MyRxSosId = ?", ApiConstants.MyRxSosId);
                }
                ReportError("Deleted Successfully...");
                Close(this);
            }
            else if (result != null && result.ErrorMessage != null && result.ErrorMessage != "")
            {
                ReportError(result.ErrorMessage);
            }
            else
            {
                ReportError("Delete Failed, Please Try Again...");
            }
        }

        /// <summary>
        /// Fetches again the medicines of the schedule in ApiConstants.ScheduleID and stores them.
        /// </summary>
        public async Task<bool> GetMyMedicineListAsync()
        {
            JObject jo = new JObject();
            jo.Add("ScheduleId", ApiConstants.ScheduleID);
            jo.Add("LanguageType", "English");
            jo.Add("RefreshDateTime", "2016-01-01");
            return await StoreMedicines(await DoctorInfoApiServices.GetMyMedicineListFromAPIAsyncStatic(jo, ApiConstants.GetMedicinesByScheduleID));
        }

        /// <summary>
        /// Fetches again the medicines of the prescription in ApiConstants.MyMedicineId and stores
        /// them.
        /// </summary>
        public async Task<bool> GetMyMedicinelistbyId()
        {
            JObject jo = new JObject();
            jo.Add("MyMedicineId", ApiConstants.MyMedicineId);
            jo.Add("LanguageType", "English");
            jo.Add("RefreshDateTime", "2016-01-01");
            return await StoreMedicines(await DoctorInfoApiServices.GetMedicineListAsyncStatic(jo, ApiConstants.GetMyRxAndSosInfoById));
        }

        private static async Task<bool> StoreMedicines(RxandSosPrescforMed medicines)
        {
            if (medicines == null || !medicines.IsSuccessful)
                return false;
            await UserDoctorDBServices.InsertMyMedicineDBAync(medicines, await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("MyMedicFolder"));
            return true;
        }

        public void ReportError(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }
    }
}
