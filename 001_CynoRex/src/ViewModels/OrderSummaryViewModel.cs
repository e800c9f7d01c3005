using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// The summary of a medicine order before it is sent to the chosen pharmacies. Its callers only show it.
    /// </summary>
    public class OrderSummaryViewModel : MvxViewModel
    {
    }
}
