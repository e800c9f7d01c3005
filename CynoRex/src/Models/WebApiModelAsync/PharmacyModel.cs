/*
 * Carries pharmacy listings and offers in the PharmacyModel envelope. Detail rows cover contact,
 * location, opening hours, subscription, discounts and per-user flags; offer rows carry dates, an
 * image and a visibility flag. Every member takes the language default (null, 0 or false) until
 * set, and none of the lists is created here.
 */
using System;
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    public class PharmacyModel
    {
        public bool IsSuccessful { get; set; }
        public string ErrorMessage { get; set; }
        public string SuccessMessage { get; set; }

        public IList<ObjPharmacyDetailsList> ObjPharmacyDetailsList { get; set; }

        public IList<PharmacyOffers> ObjPharmacyOffersList { get; set; }
        /// <summary>
        /// ObjHsPharmacyUsersList holds object items, so callers must cast each element before use.
        /// </summary>
        public IList<object> ObjHsPharmacyUsersList { get; set; }
    }
    /// <summary>
    /// One offer from a pharmacy. StartDate and EndDate are strings, so checking whether an offer
    /// is current needs them parsed first.
    /// </summary>
    public class PharmacyOffers
    {
        public int PharmacyOfferID { get; set; }
        public int PharmacyID { get; set; }
        public string Description { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string ImageName { get; set; }
        /// <summary>
        /// Spelled ThumbnailBytes, unlike ThumbNailBytes in ObjPharmacyDetailsList, so code copying
        /// between the two must name each one exactly.
        /// </summary>
        public byte[] ThumbnailBytes { get; set; }
        public string LargeImgBlobURL { get; set; }
        public string RefreshDateTime { get; set; }
        public string PromoOfferName { get; set; }
        public bool IsPublic { get; set; }
        public string Status { get; set; }

    }
    /// <summary>
    /// One pharmacy's details: identity, contact, location, subscription, opening hours, distance
    /// and per-user request flags.
    /// </summary>
    public class ObjPharmacyDetailsList
    {
        public int PharmacyID { get; set; }
        public string PharmacyName { get; set; }
        public string ContactName { get; set; }
        public string EMail { get; set; }
        public string Phone { get; set; }
        public string Description { get; set; }
        public string ImageName { get; set; }
        /// <summary>
        /// The thumbnail appears both as ThumbNailBytes (byte[]) and as ThumbNail (string), and
        /// ByteStream is also a string, so each needs its own handling.
        /// </summary>
        public byte[] ThumbNailBytes { get; set; }
        public string ThumbNail { get; set; }
        public string License { get; set; }
        public string Address { get; set; }
        public string Discounts { get; set; }
        public int TypeOfSubscriptionID { get; set; }
        public string SubscriptionTypeName { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Locality { get; set; }
        public string Location { get; set; }
        public string GooglePlaceID { get; set; }
        public string SearchPriority { get; set; }
        public int FranchiseID { get; set; }
        public string FranchiseName { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        /// <summary>
        /// Kilometers is decimal while KilometerswithKm and SearchByKilometers are strings, so
        /// numeric sorting must use Kilometers; as strings, "12" sorts before "9".
        /// </summary>
        public decimal Kilometers { get; set; }
        public string ByteStream { get; set; }
        public string LargeImgBlobURL { get; set; }
        public string SearchByKilometers { get; set; }
        public string SearchByKilometersID { get; set; }
        public bool Is24Hours { get; set; }
        public string FromTime { get; set; }
        public string ToTime { get; set; }
        public string KilometerswithKm { get; set; }
        public string RefreshDateTime { get; set; }
        public int UserID { get; set; }
        public int MedPrescriptionID { get; set; }
        public bool IsUserPharmacyRequested { get; set; }
        public string MedicineDiscount { get; set; }
        public string NonMedicineDiscount { get; set; }
        /// <summary>
        /// PharmacyDistanceID is decimal, so it can hold fractional values, unlike the int ids
        /// elsewhere.
        /// </summary>
        public decimal PharmacyDistanceID { get; set; }

        public string LocationName { get; set; }
        public string Range { get; set; }
        /// <summary>
        /// IsOther is an int, not a bool, so any test on it must compare against a number.
        /// </summary>
        public int IsOther { get; set; }
        public string LanguageType { get; set; }
       
        public bool IsAlphabetImage { get; set; }
        public int CountryID { get; set; }

        public string CountryCode { get; set; }
        /// <summary>
        /// IsChecked and SubscriptionVisible are false until set.
        /// </summary>
        public bool IsChecked { get; set; }
        public bool SubscriptionVisible { get; set; }

    }
}
