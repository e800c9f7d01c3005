using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// A dated schedule (ApiConstants.ScheduleID, MyMedicineId) opened from the schedules list. Its callers only show it.
    /// </summary>
    public class NewmedSchedulesViewModel : MvxViewModel
    {
    }
}
