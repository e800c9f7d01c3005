/*
 * Collects a medicine entry from a form, checks it, and adds it to the shared
 * ApiConstants.Temp_OTC list, then moves to the screen named in ApiConstants.AddOTCFrom. The
 * constructor loads the unit-of-measure choices from the local database. When that list has one
 * entry or none, it starts a fetch that is not awaited; the fetch stores server results and
 * reloads the list. Saving raises the static LoaderDoneevent twice around the add, setting the
 * public Loadervalue field first each time. Just before showing the screen it returns to, saving
 * raises ClickDoneevent or Clickevent.
 */
using CynoRex.Models;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.ViewModels.Base;
using CynoRex.ViewModels.OrderMedicines;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows.Input;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.ViewModels.Medicines
{
    public class AddOTCViewModel : MvxViewModel
    {
        /// <summary>
        /// Both commands are created on first read and cached, so a binding gets the same command
        /// instance every time.
        /// </summary>
        private MvxCommand _goBackToHome;
        private MvxCommand _goBackToBackCommand;
        public ICommand GoBackToHomeCommand
        {
            get
            {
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

        /// <summary>
        /// Only closes this view model; no other screen is shown.
        /// </summary>
        public void BackToMyScheduleCommand()
        {
            Close(this);
        }
        List<MasterDataModel> _MedicineUOM = new List<MasterDataModel>();
        public List<MasterDataModel> MedicineUOM
        {
            get { return _MedicineUOM; }
            set
            {
                _MedicineUOM = value;
                RaisePropertyChanged(() => MedicineUOM);
            }
        }
        /// <summary>
        /// Starts as a new empty model so the id check in btnSaveClickMethod has an object to read
        /// before the user picks a unit.
        /// </summary>
        MasterDataModel _MedicineUOMSelect = new MasterDataModel();
        public MasterDataModel MedicineUOMSelect
        {
            get { return _MedicineUOMSelect; }
            set
            {
                _MedicineUOMSelect = value;
                RaisePropertyChanged(() => MedicineUOMSelect);
            }
        }
        string _QuantityofMedicine;
        public string QuantityofMedicine
        {
            get { return _QuantityofMedicine; }
            set
            {
                _QuantityofMedicine = value;
                RaisePropertyChanged(() => QuantityofMedicine);
            }
        }
        string _SizeofMedicine;
        public string SizeofMedicine
        {
            get { return _SizeofMedicine; }
            set
            {
                _SizeofMedicine = value;
                RaisePropertyChanged(() => SizeofMedicine);
            }
        }
        string _NameofMedicine;
        public string NameofMedicine
        {
            get { return _NameofMedicine; }
            set
            {
                _NameofMedicine = value;
                RaisePropertyChanged(() => NameofMedicine);
            }
        }

        MvxCommand _btnCancelClick;
        public ICommand btnCancelClick
        {
            get
            {
                _btnCancelClick = _btnCancelClick ?? new MvxCommand(btnCancelClickMethod);
                return _btnCancelClick;
            }

        }
        /// <summary>
        /// This is a plain field, so changing it raises no PropertyChanged. LoaderDoneevent
        /// handlers see its value only by reading it from the sender.
        /// </summary>
        public bool Loadervalue = false;
        public void ToastMessage(string error)
        {

            Mvx.Resolve<IErrorReporter>().ReportError(error);


        }
        private void btnCancelClickMethod()
        {
            Close(this);
        }

        MvxCommand _btnSaveClick;
        public ICommand btnSaveClick
        {
            get
            {
                _btnSaveClick = _btnSaveClick ?? new MvxCommand(btnSaveClickMethod);
                return _btnSaveClick;
            }

        }
        /// <summary>
        /// Checks run in order: name, then quantity, then unit. Only the first failing one shows a
        /// message, and nothing is added. Size is not checked and may be null.
        /// </summary>
        private void btnSaveClickMethod()
        {
            if (_NameofMedicine != null && _NameofMedicine != "")
            {
                if (_QuantityofMedicine != null && _QuantityofMedicine != "")
                {
                    if (MedicineUOMSelect.id != 0)
                    {
                        // LoaderDoneevent is raised with Loadervalue true and then false around
                        // the add, so listeners can show and hide a loader.
                        Loadervalue = true;
                        CallingforLoader();

                        medicineotctable _medicineOTCDetails = new medicineotctable();
                        _medicineOTCDetails.MedicineOTCName = _NameofMedicine;
                        // The id is "1" followed by a number from 10 to 99, so it always falls in
                        // 110..199. For example, Next returning 42 gives int.Parse("142") = 142.
                        Random _getGobalRand = new Random();
                        _medicineOTCDetails.MedicineOTCID = int.Parse("1" + _getGobalRand.Next(10, 100));
                        _medicineOTCDetails.Quantity = _QuantityofMedicine;
                        _medicineOTCDetails.Size = _SizeofMedicine;
                        _medicineOTCDetails.QuantityUOMID = MedicineUOMSelect.id;

                        // The entry goes only into this shared static list, so screens opened
                        // later read it from there.
                        ApiConstants.Temp_OTC.Add(_medicineOTCDetails);
                        Loadervalue = false;
                        CallingforLoader();

                        // AddOTCFrom is cleared before leaving so a later opening of this screen
                        // does not reuse the old route. In this branch the view model closes,
                        // ClickDoneevent fires, then SelectMedicinesViewModel is shown.
                        if (CynoRex.PCLUtils.ApiConstants.AddOTCFrom == "SelectMedicine")
                        {
                            CynoRex.PCLUtils.ApiConstants.AddOTCFrom = "";
                            Close(this);
                            CallingforView();
                            ShowViewModel<SelectMedicinesViewModel>();
                            return;
                        }
                        // Any other AddOTCFrom value only closes this view model. "OrderSummary"
                        // also raises Clickevent and shows OrderSummaryViewModel after the close.
                        Close(this);
                        if (CynoRex.PCLUtils.ApiConstants.AddOTCFrom == "OrderSummary")
                        {
                            CynoRex.PCLUtils.ApiConstants.AddOTCFrom = "";
                            CallingfromViewModel();
                            ShowViewModel<OrderSummaryViewModel>();
                            return;

                        }
                    }
                    else
                    {
                        ToastMessage("Please select Qunatity UOM");

                    }
                }
                else {
                    ToastMessage("Please enter Quantity");

                }


            }
            else {
                ToastMessage("Please enter OTC Name");

            }
        }

        List<medicineotctable> _getMyotcListfromDB = new List<medicineotctable>();
        private AllMastersModel GetAllMasters = new AllMastersModel();
        IJalriVikApiServices _jalriVikapiservices;
        IJalriVikDBServices _jalriVikdbservices;

        public AddOTCViewModel(IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices
       )

        {

            _jalriVikapiservices = jalriVikapiservices;
            _jalriVikdbservices = jalriVikdbservices;

            // The list comes from a static database helper, not the injected _jalriVikdbservices.
            // A null result skips the fetch below.
            MedicineUOM = JalriVikDBServices.getUOMMedicinelistfromDB();
            // With zero or one stored units, the server is asked for the full list; two or more
            // are taken as already synced.
            if (MedicineUOM != null && MedicineUOM.Count <= 1)
            {
                GetMedicineUOMDetails();
            }


        }


        /// <summary>
        /// This is async void and called from the constructor without waiting, so the constructor
        /// returns before any server data arrives. Exceptions end here instead of reaching the
        /// caller.
        /// </summary>
        public async void GetMedicineUOMDetails()
        {

            try
            {
                var url = ApiConstants.GetMedicineUomMaster;
                JObject json = new JObject();
                // The request body is fixed: id 0, English, and a constant refresh date, with no
                // values from this view model.
                json.Add("MedicineUOMID", 0);
                json.Add("LanguageType", "English");
                json.Add("RefreshDateTime", "2016-01-01");

                // The connectivity check's result is waited on synchronously. When offline,
                // nothing is fetched and the list keeps what the constructor loaded.
                if (Utils.CheckInternet().Result)
                {

                    try
                    {
                     
                        // If the call throws, the field keeps its empty default and nothing is
                        // inserted.
                        this.GetAllMasters = await _jalriVikapiservices.GetAllMastersFromAPISignUPAsync(json, url);
                    }
                    catch (Exception ex)
                    {
                        // The error is swallowed so the block below still runs and reloads
                        // whatever the database holds.
                        var strCatch = ex.Message.ToString();
                    }
                    try
                    {
                         // Units are inserted only when the response has at least one; an empty or
                         // failed response goes straight to the reload.
                         if (this.GetAllMasters.objMedicineUOMMasterlist != null && this.GetAllMasters.objMedicineUOMMasterlist.Count > 0)
                         {
                            await this._jalriVikdbservices.InsertMedicineUOMAsync(this.GetAllMasters);
                        }

                        // The setter already raises PropertyChanged, so the next line raises it a
                        // second time.
                        MedicineUOM = JalriVikDBServices.getUOMMedicinelistfromDB();
                        RaisePropertyChanged(() => MedicineUOM);
                    }
                    catch (Exception ex)
                    {
                        var strCatch = ex.Message.ToString();
                    }




                }
            }
            catch (Exception ex)
            {
                var strCatch = ex.Message.ToString();
            }


        }




        /// <summary>
        /// This event is static, so every subscriber is called for every instance of this view
        /// model until it unsubscribes. The same holds for Clickevent and LoaderDoneevent.
        /// </summary>
        public static event CloseEvent ClickDoneevent;
        public delegate void CloseEvent(object sender, EventArgs args);
        protected virtual void ClickDone()
        {

            if (ClickDoneevent != null)
            {

                ClickDoneevent(this, EventArgs.Empty);
            }

        }

        public void CallingforView()
        {
            ClickDone();
        }

        /// <summary>
        /// Raised only on the "OrderSummary" route of btnSaveClickMethod, through
        /// CallingfromViewModel.
        /// </summary>
        public static event CloseDoneEvent Clickevent;
        public delegate void CloseDoneEvent(object sender, EventArgs args);
        protected virtual void ClickDoneMethod()
        {

            if (Clickevent != null)
            {

                Clickevent(this, EventArgs.Empty);
            }

        }

        public void CallingfromViewModel()
        {
            ClickDoneMethod();
        }

        /// <summary>
        /// Raised through CallingforLoader, and the handlers read Loadervalue from the sender to
        /// know which state is meant.
        /// </summary>
        public static event LoaderEvent LoaderDoneevent;
        public delegate void LoaderEvent(object sender, EventArgs args);
        protected virtual void LoaderDone()
        {

            if (LoaderDoneevent != null)
            {

                LoaderDoneevent(this, EventArgs.Empty);
            }

        }
        public void CallingforLoader()
        {
            LoaderDone();
        }


    }
}
