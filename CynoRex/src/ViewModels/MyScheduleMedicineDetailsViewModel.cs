using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// One dose of the day, chosen through ApiConstants.MyMedicineScheduleId. Its callers only show it.
    /// </summary>
    public class MyScheduleMedicineDetailsViewModel : MvxViewModel
    {
    }
}
