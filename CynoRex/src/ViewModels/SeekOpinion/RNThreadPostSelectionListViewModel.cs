/*
 * Provides the back command of the seek-opinion post selection screen, which resets the shared
 * thread state and returns to MainViewModel.
 */
using CynoRex.ViewModels.Base;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;

namespace CynoRex.ViewModels.SeekOpinion
{
    public class RNThreadPostSelectionListViewModel : MvxViewModel
    {

        #region GoBack
        MvxCommand _gobackCommand;
        public ICommand SeekopinionBackCommand
        {
            get
            {
                _gobackCommand = _gobackCommand ?? new MvxCommand(BackCommandClick);
                return _gobackCommand;
            }
        }

        /// <summary>
        /// Resets the same static thread fields as the forward-users home command, but closes only
        /// after resetting and raises no event before showing MainViewModel.
        /// </summary>
        private void BackCommandClick()
        {
            PCLUtils.ApiConstants.RN_ThreadID = 0;
            PCLUtils.ApiConstants.RNDoctorID = 0;
            PCLUtils.ApiConstants.ThreadID = 0;
            PCLUtils.ApiConstants.RNRoleID = 0;
            PCLUtils.ApiConstants.RNTitle = "";
            PCLUtils.ApiConstants.AddMyconnections = "";
            PCLUtils.ApiConstants.addfromEmergency = false;
            PCLUtils.ApiConstants.AddExistingFromReportNow = "";
            PCLUtils.ApiConstants.AddExistingFromToday = "";
            Close(this);
            ShowViewModel<MainViewModel>();
        }
        #endregion
    }
}
