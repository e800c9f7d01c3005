using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels.Prescriptions
{
    /// <summary>
    /// Editing of the prescription in ApiConstants.MyMedicineId. Its callers only show it.
    /// </summary>
    public class EditMyprescriptionViewModel : MvxViewModel
    {
    }
}
