using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using CynoRex.Droid;
using CynoRex.Droid.Views;
using CynoRex.Droid.Views.SeekOpinion;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>The Android activities, opened through the Android stand-in with their view models, over the local database.</summary>
    public class DroidTests : IClassFixture<DataBaseFixture>
    {
        private readonly MvxAndroidViewPresenter _presenter =
            new MvxAndroidViewPresenter(new[] { typeof(ChangePinView).Assembly }) { ViewModelAssemblies = new[] { typeof(App).Assembly } };
        private readonly List<string> _messages = new List<string>();

        public DroidTests(DataBaseFixture database)
        {
            new App().Initialize();
            Mvx.RegisterSingleton<IMvxViewPresenter>(_presenter);
            Mvx.Resolve<IErrorSource>().ErrorReported += (sender, e) => { lock (_messages) _messages.Add(e.Message); };
            new UserInfoDBServices().InsertRememberMeAsync(new LoginDetails { objLoginDetails = new List<ObjLoginDetail> {
                new ObjLoginDetail { HsUserID = 7, UserID = 42, UserName = "9876543210", isActive = true, status = "Verified" } } }, "1234");
        }

        [Fact]
        public void ChangePinSubmittedWithNoPinShowsTheViewModelsMessage()
        {
            _presenter.Show((IMvxViewModel)Mvx.IocConstruct(typeof(ChangePinViewModel)));
            var view = Assert.IsType<ChangePinView>(_presenter.CurrentScreen.Activity);
            view.FindViewById<TextView>(Resource.Id.ChangepinSubmitbutton).PerformClick();
            Assert.True(SpinWait.SpinUntil(() => { lock (_messages) return _messages.Contains("Please enter old pin"); }, 10000));
        }

        /// <summary>Fields of first-commit activities that the code declares and never looks up.</summary>
        private static readonly string[] NeverLookedUp = { "FromContacts", "NewDoctor", "img_medicine", "ll_home" };

        [Fact]
        public void EveryActivityOpensWithTheViewsOfItsLayout()
        {
            ApiConstants._gbconnection.InsertOrReplace(new addmedicineschedule { MyRxRegularId = 31, MyMedicineId = 3, RxTypeId = 1, MedicineName = "Metformin",
                MedicineStartDate = "01-03-2026", Duration = "10", DurationUomId = 1, MedicineFrequencyId = 1, Dosage = "1", DosageuomId = 1 });
            ApiConstants.MyRxRegularId = 31;
            ApiConstants._gbconnection.InsertOrReplace(new photopost { photopostid = 5, postid = 4, threadid = 3, photothumbnaillocalfilepath = "" });
            ApiConstants._gbconnection.InsertOrReplace(new rnpost { postid = 4, threadid = 3, userid = 42, username = "Asha", createddate = "2026-03-01" });
            ApiConstants._gbconnection.InsertOrReplace(new rnthread { threadid = 3, firstname = "Asha", userphotopath = "", lastupdated = "2026-03-01 10:00:00" });
            ApiConstants.RN_ThreadID = 3;
            ApiConstants.RN_ThreadCreatedBy = "42";
            var extras = new Dictionary<Type, Dictionary<string, string>>
            {
                [typeof(PhotoPreview)] = new Dictionary<string, string> { ["ViewName"] = "TodayPostByThreadView", ["PhotoPostID"] = "5", ["PhotoPostURL"] = "", ["Position"] = "" },
                [typeof(RNThreadPostSelectionListView)] = new Dictionary<string, string> { ["Title"] = "Fever", ["ThreadID"] = "3", ["UserID"] = "42", ["Owner"] = "42" },
            };
            var failures = new List<string>();
            foreach (var type in new[] { typeof(AddMyReportsView), typeof(AddPrescriptionforScheduleView), typeof(ChangeLoginIDView), typeof(ChangePinView),
                typeof(MDPqualificationView), typeof(MDPspecializationView), typeof(MedicineDeliveriesView), typeof(PhotoPreview), typeof(PopupAddUserDoctorView),
                typeof(PopupMultiRequestView), typeof(ScheduleMedicineView), typeof(ScheduledMedicineView), typeof(ScheduledMedicineEditView),
                typeof(UploadPrescriptionSearchView), typeof(UploadPresotherDocView), typeof(RNThreadPostMaskView), typeof(RNThreadPostSelectionListView),
                typeof(PopupAddCaptionImgView), typeof(CheckInternetStatus) })
            {
                try
                {
                    var viewModel = typeof(App).Assembly.GetTypes().FirstOrDefault(t => t.Name == type.Name + "Model");
                    if (viewModel != null && !extras.ContainsKey(type)) _presenter.Show((IMvxViewModel)Mvx.IocConstruct(viewModel));
                    else
                    {
                        var intent = new Intent(Application.Context, type);
                        foreach (var extra in extras.GetValueOrDefault(type) ?? new Dictionary<string, string>()) intent.PutExtra(extra.Key, extra.Value);
                        Application.Context.StartActivity(intent);
                    }
                    var activity = Activity.BackStack.Last(a => a.GetType() == type);
                    var missing = type.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => typeof(View).IsAssignableFrom(f.FieldType) && !NeverLookedUp.Contains(f.Name) && f.GetValue(f.IsStatic ? null : activity) == null);
                    if (missing.Any()) failures.Add(type.Name + ": " + string.Join(", ", missing.Select(f => f.Name)));
                }
                catch (Exception e) { failures.Add(type.Name + ": " + e); }
            }
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }
    }
}
