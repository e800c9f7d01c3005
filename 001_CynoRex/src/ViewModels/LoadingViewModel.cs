using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// Holds no state; serves only as a placeholder view model for a loading view.
    /// </summary>
    public class LoadingViewModel : MvxViewModel
    {
        public LoadingViewModel()
        {

        }
    }
}
