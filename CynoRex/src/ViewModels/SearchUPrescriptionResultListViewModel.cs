/*
 * Loads the locally stored uploaded prescriptions and walks them when there are any, with a
 * selected UploadPrescriptionID passed in alongside.
 */
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    public class SearchUPrescriptionResultListViewModel :
        MvxViewModel
    {
        public void CheckSelectedAndDBList(int UploadPrescriptionID)
        {
            List<uploadprescription> uploadprescriptionsInDB = new List<uploadprescription>();
            // Reads the table through a static service member, since this view model takes no
            // injected services.
            uploadprescriptionsInDB = UserDoctorDBServices.getUPrescriptionslistfromDB();
            if (uploadprescriptionsInDB.Count > 0)
            {
                for (int i = 0; i < uploadprescriptionsInDB.Count; i++)
                {

                }
            }
        }
    }
}
