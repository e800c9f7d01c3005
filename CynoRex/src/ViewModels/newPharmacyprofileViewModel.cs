/*
 * Declares a view model with no state or behaviour beyond what MvxViewModel provides.
 */
using System.Net.Http;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.PCLUtils;

namespace CynoRex.ViewModels
{
    public class newPharmacyprofileViewModel:MvxViewModel
    {
        public newPharmacyprofileViewModel()
        {
        }
    }
}
