/*
 * Opens the health record screens from one menu, and on start downloads the masters those screens
 * read and stores them locally. Start is async void, so the navigation commands work before the
 * masters arrive. Each master is fetched and then stored before the next one begins, all with the
 * same request body. The commands take no parameters and share no state with Start.
 */
using System;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels.MyHealth
{
    /// <summary>
    /// The menu's "my health": each command opens one of the health records.
    /// </summary>
    public class HealthProfileViewModel : MvxViewModel
    {
        /// <summary>
        /// Used only by Start; no navigation command touches either service.
        /// </summary>
        readonly IJalriVikApiServices _jalriVikapiservices;
        readonly IJalriVikDBServices _jalriVikdbservices;

        public HealthProfileViewModel(IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices)
        {
            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;
        }

        /// <summary>
        /// Stores the masters the records read (units, allergies, severities, consumption, health
        /// comments); rows already stored are kept. The help texts come with the home dashboard.
        /// </summary>
        public override async void Start()
        {
            try
            {
                // One body serves all five requests; only the ApiConstants endpoint changes from
                // line to line.
                JObject jObject = new JObject();
                jObject.Add("LanguageType", "English");
                jObject.Add("RefreshDateTime", "2015-01-01");
                // Each line awaits the fetch and then the insert, so the masters are stored one
                // after another, in this order.
                await _jalriVikdbservices.InsertUOMlistMastersAsync(await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(jObject, ApiConstants.GetUOMMaster));
                await _jalriVikdbservices.InsertAllergylistMastersAsync(await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(jObject, ApiConstants.GetAllergyMasterList));
                await _jalriVikdbservices.InsertSeveritylistMastersAsync(await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(jObject, ApiConstants.GetSeverityMasterList));
                await _jalriVikdbservices.InsertConsumptionMasterslistAsync(await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(jObject, ApiConstants.GetConsumptionMaster));
                await _jalriVikdbservices.InsertHealthComments(await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(jObject, ApiConstants.GetHealthCommentMaster));
            }
            catch (Exception e)
            {
                // Any exception ends the sequence at its step: masters after it are not fetched on
                // this start, and the message is read but neither kept nor shown, so nothing tells
                // the caller.
                e.Message.ToString();
            }
        }

        /// <summary>
        /// Each getter builds a new command on every read; none takes an argument or hands anything
        /// to the screen it opens.
        /// </summary>
        public IMvxCommand ShowBloodPressure
        {
            get { return new MvxCommand(ShowBloodPressureExecuted); }
        }
        private void ShowBloodPressureExecuted()
        {
            ShowViewModel<AddBloodPressureViewModel>();
        }

        /// <summary>
        /// Blood pressure, BMI, blood sugar and cholesterol each pair an add screen with a history
        /// screen; allergies and habits have only an add screen here.
        /// </summary>
        public IMvxCommand ShowBloodPressureHistory
        {
            get { return new MvxCommand(ShowBloodPressureHistoryExecuted); }
        }
        private void ShowBloodPressureHistoryExecuted()
        {
            ShowViewModel<BPHistoryViewModel>();
        }

        public IMvxCommand ShowBMI
        {
            get { return new MvxCommand(ShowBMIExecuted); }
        }
        private void ShowBMIExecuted()
        {
            ShowViewModel<AddUpdateBMIViewModel>();
        }

        public IMvxCommand ShowBMIHistory
        {
            get { return new MvxCommand(ShowBMIHistoryExecuted); }
        }
        private void ShowBMIHistoryExecuted()
        {
            ShowViewModel<BMIHistoryViewModel>();
        }

        public IMvxCommand ShowBloodSugar
        {
            get { return new MvxCommand(ShowBloodSugarExecuted); }
        }
        private void ShowBloodSugarExecuted()
        {
            ShowViewModel<AddDiabeticViewModel>();
        }

        public IMvxCommand ShowBloodSugarHistory
        {
            get { return new MvxCommand(ShowBloodSugarHistoryExecuted); }
        }
        private void ShowBloodSugarHistoryExecuted()
        {
            ShowViewModel<DiabeticsHistoryViewModel>();
        }

        public IMvxCommand ShowCholesterol
        {
            get { return new MvxCommand(ShowCholesterolExecuted); }
        }
        private void ShowCholesterolExecuted()
        {
            ShowViewModel<AddCholesterolViewModel>();
        }

        public IMvxCommand ShowCholesterolHistory
        {
            get { return new MvxCommand(ShowCholesterolHistoryExecuted); }
        }
        private void ShowCholesterolHistoryExecuted()
        {
            ShowViewModel<CholesterolHistoryViewModel>();
        }

        public IMvxCommand ShowAllergies
        {
            get { return new MvxCommand(ShowAllergiesExecuted); }
        }
        private void ShowAllergiesExecuted()
        {
            ShowViewModel<AddAllergiesViewModel>();
        }

        public IMvxCommand ShowHabits
        {
            get { return new MvxCommand(ShowHabitsExecuted); }
        }
        private void ShowHabitsExecuted()
        {
            ShowViewModel<AddHabitsViewModel>();
        }

        /// <summary>
        /// Health today opens its dashboard rather than an add screen.
        /// </summary>
        public IMvxCommand ShowHealthToday
        {
            get { return new MvxCommand(ShowHealthTodayExecuted); }
        }
        private void ShowHealthTodayExecuted()
        {
            ShowViewModel<MyHealthTodayDashboardViewModel>();
        }
    }
}
