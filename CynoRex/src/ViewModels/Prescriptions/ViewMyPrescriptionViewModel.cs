using CynoRex.PCLUtils;
using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels.Prescriptions
{
    /// <summary>
    /// One prescription, chosen through ApiConstants.MyMedicineId before it is shown. Its callers only show it; it opens
    /// the doctors' findings about the prescription, as the report's screen opens those of a report.
    /// </summary>
    public class ViewMyPrescriptionViewModel : MvxViewModel
    {
        public void InvestigationView()
        {
            ApiConstants.FAIPreID = ApiConstants.MyMedicineId;
            ShowViewModel<FAIPrescriptionViewModel>();
        }
    }
}
