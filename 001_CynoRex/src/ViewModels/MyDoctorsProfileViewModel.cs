using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Profile of a registered doctor, opened from the connections and from the doctor search
    /// results (ApiConstants.DoctorProfileOnline tells which). A chosen specialization opens its
    /// details.
    /// </summary>
    public class MyDoctorsProfileViewModel : MvxViewModel
    {
        public IMvxCommand ShowSpecialization
        {
            get { return new MvxCommand<doctorspecialization>(ShowSpecializationExecuted); }
        }
        private void ShowSpecializationExecuted(doctorspecialization item)
        {
            ShowViewModel<MDPspecializationViewModel>(new Dictionary<string, string> { { "Doctorspecializationid", item.doctorspecializationid.ToString() } });
        }
    }
}
