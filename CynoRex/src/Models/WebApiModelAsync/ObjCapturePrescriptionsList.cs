/*
 * Holds one prescription photo captured for an order by a delivery person: ids, creator and
 * updater, full image bytes with a thumbnail, an image name, a refresh timestamp string and a
 * local file path.
 */
namespace CynoRex.Models.WebApiModelAsync
{
   public class ObjCapturePrescriptionsList
    {
        public int DeliveryPrescriptionPhotosID { get; set; }
        public int OrderId { get; set; }
        public int DeliveryPersonID { get; set; }
        public int createdBy { get; set; }
        public int UpdatedBy { get; set; }
        public byte[] ByteStream { get; set; }
        public string ImageName { get; set; }
        public byte[] ThumbNailBytes { get; set; }
        public string RefreshDateTime { get; set; }
        public string photoImagelocalfilepath { get; set; }
    }
}
