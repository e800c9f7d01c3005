/*
 * Backs the medicines hub screen. Each command is created lazily on first read and navigates to
 * the home screen, the orders list or the schedules list. Before navigating, each one resets
 * shared ApiConstants values such as ScheduleID, IsNavigationFrom, FromOrdersTab and MyMedicineId.
 */
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;
using Plugin.Connectivity;
using System.Windows.Input;
using CynoRex.ViewModels.Schedules;
using CynoRex.PCLUtils;
using CynoRex.ViewModels.OrderMedicines;
using CynoRex.ViewModels.Base;

namespace CynoRex.ViewModels.Medicines
{
    public class MedicinesViewModel : MvxViewModel
    {
        #region GoToHome

        MvxCommand _goToHome;
        public ICommand HomeCommand
        {
            get
            {
                _goToHome = _goToHome ?? new MvxCommand(GoToHome);
                return _goToHome;
            }
        }
        /// <summary>
        /// Closes this screen, sets ScheduleID to 0 and shows MainViewModel. GoToBack does exactly
        /// the same, so the back command also leads home.
        /// </summary>
        public void GoToHome()
        {
            Close(this);
            ApiConstants.ScheduleID = 0;
            ShowViewModel<MainViewModel>();
        }
        #endregion

        #region GotoBack

        MvxCommand _goBack;
        public ICommand BackCommand
        {
            get
            {
                _goBack = _goBack ?? new MvxCommand(GoToBack);
                return _goBack;
            }
        }
        public void GoToBack()
        {
            Close(this);
            ApiConstants.ScheduleID = 0;
            ShowViewModel<MainViewModel>();
        }
        #endregion

        #region GoToOrderMedicines        
        MvxCommand _goOrderMedicines;
        public ICommand GoOrderMedicinesCommand
        {
            get
            {
                _goOrderMedicines = _goOrderMedicines ?? new MvxCommand(GoOrderMedicines);
                return _goOrderMedicines;
            }
        }
        /// <summary>
        /// Opens the orders list without closing this screen, after clearing IsNavigationFrom and
        /// setting FromOrdersTab to 0.
        /// </summary>
        public void GoOrderMedicines()
        {
            ApiConstants.IsNavigationFrom = "";
            ApiConstants.FromOrdersTab = 0;
            ShowViewModel<MyOrdersListViewModel>();
        }
        #endregion

        #region GoToMySchedulMedicines        
        MvxCommand _goSchedules;
        public ICommand MyScheduleMedicineCommand
        {
            get
            {
                _goSchedules = _goSchedules ?? new MvxCommand(GoSchedules);
                return _goSchedules;
            }
        }
        /// <summary>
        /// Also leaves this screen open. It sets ScheduleID and MyMedicineId to 0 and clears
        /// IsNavigationFrom before showing SchedulesViewModel.
        /// </summary>
        public void GoSchedules()
        {
            ApiConstants.ScheduleID = 0;
            ApiConstants.IsNavigationFrom = "";
            ApiConstants.MyMedicineId = 0;
            ShowViewModel<SchedulesViewModel>();
        }
        #endregion
    }
}
