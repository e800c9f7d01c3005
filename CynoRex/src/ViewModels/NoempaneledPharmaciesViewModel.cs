/*
 * A view model for a screen whose cancel command just closes it, while GoNext closes it and then
 * opens RefineSearchViewModel; the command is created lazily and cached.
 */
using MvvmCross.Core.ViewModels;
using System.Windows.Input;

namespace CynoRex.ViewModels
{
    public class NoempaneledPharmaciesViewModel : MvxViewModel
    {
        public NoempaneledPharmaciesViewModel()
        {
        }

        private MvxCommand _goCancel;

        public ICommand GoCancelCommand
        {
            get
            {
                _goCancel = _goCancel ?? new MvxCommand(GoCancel);
                return _goCancel;
            }
        }

        public void GoCancel()
        {
            Close(this);
        }

		public void GoNext()
		{
			Close(this);
			ShowViewModel<RefineSearchViewModel>();
		}
    }
}
