/*
 * Empty invite popup view model with no properties, commands or setup.
 */
using MvvmCross.Core.ViewModels;
using CynoRex.PCLUtils;

namespace CynoRex.ViewModels
{
    public class popup_inviteViewModel : MvxViewModel
    {
        public popup_inviteViewModel()
        {
        }
    }
}
