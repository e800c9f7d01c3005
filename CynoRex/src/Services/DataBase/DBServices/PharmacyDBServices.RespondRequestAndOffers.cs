/*
 * Reads pharmacy responses, pharmacy details, offers and comparison rows from the SQLite
 * connection held in ApiConstants._gbconnection. Each method runs one sqlite-net query with a
 * single Where filter, turns it into a list with ToList and wraps the result in Task.FromResult.
 * The database work therefore runs synchronously on the caller's thread before the task is
 * returned. The methods share no state except that connection, which must be set before any call.
 */
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.Threading.Tasks;


namespace CynoRex.Services.DataBase.DBServices
{
    public partial class PharmacyDBServices : IPharmacyDBServices
    {
        #region pharmacyrespondrequest
        /// <summary>
        /// Despite its parameter name, the value is matched against MedicineRequestID. The method
        /// returns every matching row, or an empty list when none match.
        /// </summary>
        public async Task<List<respondedpharmacieslist>> GetPharmacyRespondID(int PharmacyRespondID)
        {
            List<respondedpharmacieslist> cpmedicineresponseDetails = new List<respondedpharmacieslist>();

            cpmedicineresponseDetails = ApiConstants._gbconnection.Table<respondedpharmacieslist>().Where(x => x.MedicineRequestID.Equals(PharmacyRespondID)).ToList();
            return await Task.FromResult(cpmedicineresponseDetails);
        }
        /// <summary>
        /// Runs the same MedicineRequestID query as GetPharmacyRespondID, so both return the same
        /// rows for the same argument.
        /// </summary>
        public async Task<List<respondedpharmacieslist>> GetPharmacyRespondID1(int medicineRequestID)
        {
            List<respondedpharmacieslist> cpmedicineresponseDetails = new List<respondedpharmacieslist>();

            cpmedicineresponseDetails = ApiConstants._gbconnection.Table<respondedpharmacieslist>().Where(x => x.MedicineRequestID.Equals(medicineRequestID)).ToList();
            return await Task.FromResult(cpmedicineresponseDetails);
        }
        public async Task<string> GetAddress(int orderReqId)
        {

            List<awaitedpharmacydetailslist> pharmacyaddress = new List<awaitedpharmacydetailslist>();
            pharmacyaddress = ApiConstants._gbconnection.Table<awaitedpharmacydetailslist>().Where(x => x.MedicineRequestID == orderReqId).ToList();
            // Indexing [0] throws ArgumentOutOfRangeException when no row matches orderReqId. When
            // several rows match, only the first one in the list supplies the address.
            return await Task.FromResult(pharmacyaddress[0].DeliveryAddress);
        }
        public async Task<string> GetSpecialInstructions(int orderReqId)
        {

            List<awaitedpharmacydetailslist> pharmacyinstructions = new List<awaitedpharmacydetailslist>();
            pharmacyinstructions = ApiConstants._gbconnection.Table<awaitedpharmacydetailslist>().Where(x => x.MedicineRequestID == orderReqId).ToList();
            // Behaves like GetAddress: it throws when no row matches, and otherwise reads the
            // first matching row.
            return await Task.FromResult(pharmacyinstructions[0].SpecialInstructions);
        }

        #endregion
        #region pharmacy
        public async Task<List<pharmacydetails>> GetPharmacyDetails(int i)
        {
            List<pharmacydetails> pcdetails = new List<pharmacydetails>();
            // Returns a list rather than a single row, so callers must handle zero or several rows
            // for one PharmacyID.
            pcdetails = ApiConstants._gbconnection.Table<pharmacydetails>().Where(x => x.PharmacyID == i).ToList();
            return await Task.FromResult(pcdetails);
        }

        #endregion
        #region pharmacyoffer
        public async Task<List<pharmacyofferdetails>> GetListOfPharmacyOffer(int i)
        {
            List<pharmacyofferdetails> pharmacyOfferList = new List<pharmacyofferdetails>();
            // Keeps only public offers whose Status equals the empty string. The comparison
            // becomes an SQL equality test, so rows with a null Status are left out.
            pharmacyOfferList = ApiConstants._gbconnection.Table<pharmacyofferdetails>().Where(x => x.PharmacyID==i &&  x.Status=="" && x.IsPublic==true).ToList();
            return await Task.FromResult(pharmacyOfferList);
        }


        public async Task<List<pharmacyofferdetails>> GetListOfPharmacyOffer1(int i)
        {
            List<pharmacyofferdetails> pharmacyOfferList = new List<pharmacyofferdetails>();
            // Uses the same Status and IsPublic filter as GetListOfPharmacyOffer, but selects by
            // PharmacyOfferID instead of PharmacyID.
            pharmacyOfferList = ApiConstants._gbconnection.Table<pharmacyofferdetails>().Where(x => x.PharmacyOfferID==i && x.Status == "" && x.IsPublic == true).ToList();
            return await Task.FromResult(pharmacyOfferList);
        }

        public async Task<List<pharmacyofferdetails>> GetListOfPharmacyOffer2()
        {
            List<pharmacyofferdetails> pharmacyOfferList = new List<pharmacyofferdetails>();
            // Applies the same filter with no ID condition, so it returns every public offer with
            // an empty Status across all pharmacies.
            pharmacyOfferList = ApiConstants._gbconnection.Table<pharmacyofferdetails>().Where(x => x.Status == "" && x.IsPublic == true).ToList();
            return await Task.FromResult(pharmacyOfferList);
        }
        #endregion
        #region ComparePharmacypart
        public async Task<List<comparepharmacydetails>> GetCmparePharmacyDetails(int i)
        {
            List<comparepharmacydetails> cpmedicineresponseDetails = new List<comparepharmacydetails>();
            // Filters on MedicineResponseID, so the argument must be a response ID, not a request
            // ID.
            cpmedicineresponseDetails = ApiConstants._gbconnection.Table<comparepharmacydetails>().Where(x => x.MedicineResponseID == i).ToList();
            return await Task.FromResult(cpmedicineresponseDetails);
        }

        #endregion
        #region ComparerespondedPharmacyOffer
        public async Task<List<comparerespondedpharmacyofferdetails>> GetComparerespondedPharmacyOffer(int i)
        {
            List<comparerespondedpharmacyofferdetails> pharmacyOfferList = new List<comparerespondedpharmacyofferdetails>();
            // Selects offer-comparison rows by the same MedicineResponseID key that
            // GetCmparePharmacyDetails uses.
            pharmacyOfferList = ApiConstants._gbconnection.Table<comparerespondedpharmacyofferdetails>().Where(x => x.MedicineResponseID == i).ToList();
            return await Task.FromResult(pharmacyOfferList);
        }
        #endregion
    }
}
