/*
 * Wraps a list of medicine requests, as seen by a pharmacy, in the PharmacyMedicineReqHis
 * envelope. Each request holds requester and doctor details, location, distance, status and
 * timestamps. The classes only carry values and have no logic.
 */
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjMedicineRequestList
    {
        public int MedicineRequestID { get; set; }
        public int MedicinePrescriptionID { get; set; }
        public int UserID { get; set; }
        public int PharmacyID { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// The request has both a bool IsOTC and a string OTC, and nothing here keeps the two in
        /// step.
        /// </summary>
        public bool IsOTC { get; set; }
        public bool IsDigitalizedPrescription { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ContactNumber { get; set; }
        public string Locality { get; set; }
        /// <summary>
        /// Kilometers is a double while Distance is a string, so a distance can arrive in two forms
        /// that the class does not reconcile.
        /// </summary>
        public double Kilometers { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
        public string OrderedDateTime { get; set; }
        /// <summary>
        /// ObjMedicineOTCList and ObjMedicinesOrderedRequestList are strings, not collections, so a
        /// reader must parse any items inside them.
        /// </summary>
        public string ObjMedicineOTCList { get; set; }
        public string ObjMedicinesOrderedRequestList { get; set; }
        public string RefreshDateTime { get; set; }
        public string BlobImageName { get; set; }
        public string LanguageType { get; set; }
        public string ThumbNailBytes { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int RegisteredNo { get; set; }
        public string OTC { get; set; }
        public string Location { get; set; }
        public string Distance { get; set; }
        public string LastUpdateDateTime { get; set; }
        public string PhotoPath { get; set; }

        public int DoctorID { get; set; }
        public string DoctorFirstName { get; set; }
        public string DoctorLastName { get; set; }
        public string HospitalName { get; set; }
        public string ProblemDetails { get; set; }
        /// <summary>
        /// These four address and location fields are object, so a reader cannot rely on them being
        /// strings.
        /// </summary>
        public object GooglePlaceID { get; set; }
        public object DeliveryAddress { get; set; }
        public object SpecialInstructions { get; set; }
        public object GoogleLocation { get; set; }

        public int CountryID { get; set; }
        public string CountryCode { get; set; }

        public string RequestName { get; set; }
        /// <summary>
        /// NoofPharmacies is a string, so counting or comparing it needs a parse first.
        /// </summary>
        public string NoofPharmacies { get; set; }
        public int MedicineResponseID { get; set; }
    }

    public class PharmacyMedicineReqHis
    {
        public bool IsSuccessful { get; set; }
        public string ErrorMessage { get; set; }
        public string SuccessMessage { get; set; }

        /// <summary>
        /// Null until assigned, so check before iterating.
        /// </summary>
        public IList<ObjMedicineRequestList> ObjMedicineRequestList { get; set; }
    }
}
