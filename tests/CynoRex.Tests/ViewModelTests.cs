using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using CynoRex.ViewModels.MyHealth;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>Screens as the app's container builds them and the presenter receives them, over the local database.</summary>
    public class ViewModelTests : IClassFixture<DataBaseFixture>
    {
        private class RecordingPresenter : IMvxViewPresenter
        {
            public readonly List<IMvxViewModel> Shown = new List<IMvxViewModel>(), Closed = new List<IMvxViewModel>();
            public void Show(IMvxViewModel viewModel) => Shown.Add(viewModel);
            public void Close(IMvxViewModel viewModel) => Closed.Add(viewModel);
        }

        private readonly RecordingPresenter _presenter = new RecordingPresenter();
        private readonly List<string> _messages = new List<string>();

        public ViewModelTests(DataBaseFixture database)
        {
            new App().Initialize();
            Mvx.RegisterSingleton<IMvxViewPresenter>(_presenter);
            Mvx.Resolve<IErrorSource>().ErrorReported += (sender, e) => _messages.Add(e.Message);
        }

        private static T Build<T>() => (T)Mvx.IocConstruct(typeof(T));

        [Fact]
        public void Job17_MyHealthOpensTheBloodPressureRecord()
        {
            Build<HealthProfileViewModel>().ShowBloodPressure.Execute(null);
            Assert.IsType<AddBloodPressureViewModel>(_presenter.Shown.Single());
        }

        [Fact]
        public void Job17_AReadingWithNeitherValueIsRefusedAndNothingSaved()
        {
            var bloodPressure = Build<AddBloodPressureViewModel>();
            bloodPressure.BPSubmitClickCommand.Execute(null);
            Assert.Equal(new[] { "Please enter anyone of the blood pressure" }, _messages);
            Assert.Empty(_presenter.Closed);
            Assert.Empty(ApiConstants._gbconnection.Table<userhealthBPdetails>());
        }

        [Fact]
        public void Job16_ADoctorsSpecializationOpensWithTheChosenOne()
        {
            ApiConstants.DoctorProfileOnline = "";
            ApiConstants._gbconnection.InsertOrReplace(new doctorspecialization { doctorspecializationid = 5, doctorid = 9, SpecilizationName = "Cardiology" });
            ApiConstants._gbconnection.InsertOrReplace(new doctorspecialization { doctorspecializationid = 6, doctorid = 9, SpecilizationName = "Dermatology" });
            Build<MyDoctorsProfileViewModel>().ShowSpecialization.Execute(new doctorspecialization { doctorspecializationid = 6 });
            Assert.Equal("Dermatology", Assert.IsType<MDPspecializationViewModel>(_presenter.Shown.Single()).SpeacializationName);
        }

        [Fact]
        public async Task Job35_AnEditedMedicineWithoutTimingsIsNotSent()
        {
            ApiConstants._gbconnection.InsertOrReplace(new addmedicineschedule { MyRxRegularId = 31, MyMedicineId = 3, RxTypeId = 1, MedicineName = "Metformin",
                MedicineStartDate = "01-03-2026", Duration = "10", DurationUomId = 1, MedicineFrequencyId = 1, Dosage = "1", DosageuomId = 1 });
            ApiConstants.MyRxRegularId = 31;
            ApiConstants.AddMedicineForScheduledate = "2026-03-05";
            ApiConstants.RadioButonTextforschedulemedicine = "";
            ApiConstants.ObjrxTimingsList = new List<addmedicinescheduleRxTimings>();
            Assert.False(await Build<ScheduledMedicineEditViewModel>().UpdateMedicine());
            Assert.Equal(new[] { "Please select timings" }, _messages);
            Assert.Empty(_presenter.Closed);
            Assert.Equal("2026-03-05", ApiConstants.AddMedicineForScheduledate);
        }
    }
}
