using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// The user's medicine orders, opened from the medicines hub. Its callers only show it.
    /// </summary>
    public class MyOrdersListViewModel : MvxViewModel
    {
    }
}
