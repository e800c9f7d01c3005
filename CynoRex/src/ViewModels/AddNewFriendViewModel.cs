/*
 * Defines an MvvmCross view model with no state, commands or behaviour.
 */
using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    public class AddNewFriendViewModel :MvxViewModel
    {
        public AddNewFriendViewModel()
        {

        }
    }
}
