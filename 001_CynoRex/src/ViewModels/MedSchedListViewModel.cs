using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// The medicines of the schedule in ApiConstants.ScheduleID. Its callers only show it.
    /// </summary>
    public class MedSchedListViewModel : MvxViewModel
    {
    }
}
