/*
 * Defines three row types for prescription requests: a prescription offered for pharmacy quotes, a
 * pharmacy that was asked or has responded, and a pharmacy that has responded. The two pharmacy
 * rows share most fields. The asked-or-responded row adds IsPharmacyResponded, Status, the country
 * fields and MedicineRequestDetailID. The classes only carry values.
 */
namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// One prescription with its doctor, hospital and problem text; the start date and order status
    /// are strings.
    /// </summary>
    public class ObjPresForPharmacyQuotesList
    {
        public int MedicineRequestID { get; set; }
        public int  MedicinePrescriptionID { get; set; }
        public int UserID { get; set; }
        public int DoctorID { get; set; }
        public string DoctorName { get; set; }
        public string HospitalName { get; set; }
        public string PrescriptionStartDate { get; set; }
        public string ProblemDetails { get; set; }
        public string OrderStatus { get; set; }
        public bool IsDigitalizedPrescription { get; set; }
        public  string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
    }

    /// <summary>
    /// No rule here ties TotalPrice or DeliveryTill to IsPharmacyResponded; when unset they stay
    /// 0.0 and null whatever the flag says.
    /// </summary>
    public class ObjRespondedAndRequestedPharmacyList
    {
        public int MedicineResponseID { get; set; }
        public int MedicineRequestID { get; set; }
        public int  MedicinePrescriptionID { get; set; }
        public int PharmacyID { get; set; }
        public int UserID { get; set; }
        public string PharmacyName { get; set; }
        public string Locality { get; set; }
        public bool Is24Hours { get; set; }
        public string FromTime { get; set; }
        public string Phone { get; set; }
        public string ToTime { get; set; }
        public double Kilometers { get; set; }
        public bool IsPharmacyResponded { get; set; }
        /// <summary>
        /// TotalPrice is a double, so adding prices can pick up binary rounding, for example 0.1 +
        /// 0.2 gives 0.30000000000000004.
        /// </summary>
        public double TotalPrice { get; set; }

        public string DeliveryTill { get; set; }
        public string Status { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
        public string ImageName { get; set; }
        public string LargeImgBlobURL { get; set; }
        public byte[] ThumbnailBytes { get; set; }
        public int CountryID { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// MedicineRequestDetailID is a string, unlike the int ids around it, so matching it
        /// against an int id needs a conversion.
        /// </summary>
        public string MedicineRequestDetailID { get; set; }
    }


    /// <summary>
    /// Same pharmacy fields as the row above, without the responded flag, Status, the country
    /// fields and the detail id.
    /// </summary>
    public class ObjRespondedPharmacyList
    {
        public int MedicineResponseID { get; set; }
        public int MedicineRequestID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int PharmacyID { get; set; }
        public int UserID { get; set; }
        public string PharmacyName { get; set; }
        public string Locality { get; set; }
        public double Kilometers { get; set; }
        public bool Is24Hours { get; set; }
        public string FromTime { get; set; }
        public string Phone { get; set; }
        public string ToTime { get; set; }
        public double TotalPrice { get; set; }
        public string DeliveryTill { get; set; }
       
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }

        public string ImageName { get; set; }
        public string LargeImgBlobURL { get; set; }
        public byte[] ThumbnailBytes { get; set; }
    }

}
