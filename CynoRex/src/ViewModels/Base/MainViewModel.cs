/*
 * Root view model whose ShowMenu requests HomeViewModel and then MenuViewModel through MvvmCross
 * navigation, while Start only calls the base.
 */
using MvvmCross.Core.ViewModels;
using CynoRex.ViewModels.HomeDashboard;
using CynoRex.ViewModels.Menu;

namespace CynoRex.ViewModels.Base
{
    public class MainViewModel : MvxViewModel
    {
        public void ShowMenu()
        {
            ShowViewModel<HomeViewModel>();
            ShowViewModel<MenuViewModel>();
        }

        public override void Start()
        {
            base.Start();
        }
    }
}
