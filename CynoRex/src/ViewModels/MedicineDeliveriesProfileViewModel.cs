using MvvmCross.Core.ViewModels;

namespace CynoRex.ViewModels
{
    /// <summary>
    /// One delivery order, chosen through ApiConstants.mrmedicinedeliveryorderdetailsID. Its callers only show it.
    /// </summary>
    public class MedicineDeliveriesProfileViewModel : MvxViewModel
    {
    }
}
