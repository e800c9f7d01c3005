using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels.Prescriptions
{
    /// <summary>
    /// One prescription, chosen through ApiConstants.MyMedicineId before it is shown. Its callers only show it.
    /// </summary>
    public class ViewMyPrescriptionViewModel : MvxViewModel
    {
    }
}
