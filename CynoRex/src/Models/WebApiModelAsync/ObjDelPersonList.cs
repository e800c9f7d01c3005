/*
 * Describes a delivery person linked to a pharmacy: title, name, phone, address and proof details,
 * location, audit ids, and an image held as raw bytes with a string thumbnail.
 */
namespace CynoRex.Models.WebApiModelAsync
{
   public class ObjDelPersonList
    {
        public int DeliveryPersonID { get; set; }
        public int TitleId { get; set; }
        public string TitleName { get; set; }
        public string DeliveryPersonName { get; set; }
        public int PharmacyID { get; set; }
        public string PhoneNumber { get; set; }
        public string Address { get; set; }
        public string AddressProofType { get; set; }
        public string AddressProffNumber { get; set; }
        public string GooglePlaceID { get; set; }
        /// <summary>
        /// Latitude and Longitude are decimal here, while other models in this namespace use
        /// double, so assigning between them needs an explicit cast.
        /// </summary>
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDatetime { get; set; }
        public int PharmacyDeliveryId { get; set; }
        public byte[] ByteStream { get; set; }
        public string ImageName { get; set; }
        public string ThumbNailBytes { get; set; }
        public string CountryCode { get; set; }
        public int CountryID { get; set; }
    }
}
