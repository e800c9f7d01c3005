/*
 * Records one failed delivery: the order and delivery person, its time as a string, a reason id
 * with its name and free text, and a refresh timestamp.
 */
namespace CynoRex.Models.WebApiModelAsync
{
  public  class ObjUndeliveredDetailsList
    {
        public int OrderID { get; set; }
        public int DeliveryPersonID { get; set; }
        public string UndeliveredTimeStamp { get; set; }
        public string UndeliveredReasonText { get; set; }
        public string RefreshDateTime { get; set; }
        public int UndeliveredReasonID { get; set; }
        public int UndeliveredDetailsID { get; set; }
        public string UndeliveredReasonName { get; set; }
    }
}
