/*
 * Holds the result of a delivery operation: a success flag, error and success text, and seven
 * typed lists, one for each kind of delivery record. The class has no constructor, so each list
 * stays null until a caller assigns it.
 */
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
   public class MedicineDeliveryModel
    {
        public bool IsSuccessful { get; set; }
        public string ErrorMessage { get; set; }
        public string SuccessMessage { get; set; }

        /// <summary>
        /// None of these lists is created here, so a caller must check for null before enumerating
        /// any of them.
        /// </summary>
        public IList<ObjPharmaDeliveryOrderResponseList> ObjPharmaDeliveryOrderResponseList { get; set; }
        public IList<ObjPharmaDeliveryMedOrderList> ObjPharmaDeliveryMedOrderList { get; set; }
        public IList<ObjOrderPromoOfferList> ObjOrderPromoOfferList { get; set; }
        public IList<ObjPharmacyInvoiceList> ObjPharmacyInvoiceList { get; set; }                       
        public IList<ObjDelPersonList> ObjDelPersonList { get; set; }
        public IList<ObjCapturePrescriptionsList> ObjCapturePrescriptionsList { get; set; }
        public IList<ObjUndeliveredDetailsList> ObjUndeliveredDetailsList { get; set; }
    }
}
