/*
 * Reads rows back from the local SQLite tables through the shared connection
 * `ApiConstants._gbconnection`, filtering each table by a request, response or pharmacy ID. Every
 * method runs its query synchronously and returns a completed task holding the matching rows, or
 * an empty list when nothing matches. No ordering is applied, so row order is whatever SQLite
 * yields.
 */
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.PCLUtils;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class PharmacyDBServices : IPharmacyDBServices
    {
        /// <summary>
        /// Returns every `digitizedmedicinesfromresponse` row whose `MedicineResponseID` equals
        /// `RespondID`. The method contains no `await`, so the query blocks the calling thread
        /// before the task is returned.
        /// </summary>
        public async Task<List<digitizedmedicinesfromresponse>> Getdigitizedmedicinesfromresponse(int RespondID)
        {
            List<digitizedmedicinesfromresponse> objreg = new List<digitizedmedicinesfromresponse>();
            // `Where` on a sqlite-net table is translated to a SQL WHERE clause, and `ToList` runs
            // the query immediately.
            var MedicineLabels = ApiConstants._gbconnection.Table<digitizedmedicinesfromresponse>().Where(x => x.MedicineResponseID.Equals(RespondID)).ToList();

            return MedicineLabels;
        }

        /// <summary>
        /// Filters `OTCmedicinesfromresponse` by `MedicineResponseID`, running the same query as
        /// `GetOTCmedicinesfromresponsefromdb`.
        /// </summary>
        public async Task<List<OTCmedicinesfromresponse>> GetOTCmedicinesfromresponse(int RespondID)
        {
            List<OTCmedicinesfromresponse> objreg = new List<OTCmedicinesfromresponse>();
            var MedicineLabels = ApiConstants._gbconnection.Table<OTCmedicinesfromresponse>().Where(x => x.MedicineResponseID.Equals(RespondID)).ToList();

            return MedicineLabels;
        }

        /// <summary>
        /// Matches the query in `GetOTCmedicinesfromresponse`, so both return the same rows for the
        /// same ID.
        /// </summary>
        public async Task<List<OTCmedicinesfromresponse>> GetOTCmedicinesfromresponsefromdb(int RespondID)
        {
            List<OTCmedicinesfromresponse> objreg = new List<OTCmedicinesfromresponse>();
            var MedicineLabels = ApiConstants._gbconnection.Table<OTCmedicinesfromresponse>().Where(x => x.MedicineResponseID.Equals(RespondID)).ToList();

            return MedicineLabels;
        }

        /// <summary>
        /// Unlike the response lookups, this method filters on `MedicineRequestID`.
        /// </summary>
        public async Task<List<otcorderedrequestList>> Getotcorderedrequestfromdb(int RequestID)
        {
            List<otcorderedrequestList> objreg = new List<otcorderedrequestList>();
            var MedicineLabels = ApiConstants._gbconnection.Table<otcorderedrequestList>().Where(x => x.MedicineRequestID.Equals(RequestID)).ToList();

            return MedicineLabels;
        }

        /// <summary>
        /// Returns the promo rows whose `MedicineResponseID` equals `RespondID`.
        /// </summary>
        public async Task<List<orderresponsepromoslist>> Getorderresponsepromoslistfromdb(int RespondID)
        {
            List<orderresponsepromoslist> objreg = new List<orderresponsepromoslist>();
            var MedicineLabels = ApiConstants._gbconnection.Table<orderresponsepromoslist>().Where(x => x.MedicineResponseID.Equals(RespondID)).ToList();

            return MedicineLabels;
        }
        /// <summary>
        /// Despite the parameter name, `PharmacyRespondID` is compared with `MedicineRequestID`.
        /// </summary>
        public async Task<List<respondedpharmacieslist>> getrespondedpharmacieslistfromdb(int PharmacyRespondID)
        {
            List<respondedpharmacieslist> objreg = new List<respondedpharmacieslist>();
            var MedicineLabels = ApiConstants._gbconnection.Table<respondedpharmacieslist>().Where(x => x.MedicineRequestID.Equals(PharmacyRespondID)).ToList();

            return MedicineLabels;
        }

        /// <summary>
        /// Returns a list rather than a single row, so duplicate `PharmacyID` entries all come
        /// back.
        /// </summary>
        public async Task<List<Pharmacydetailsresponded>> GetPharmacystorefrombdate(int PharmacyID)
        {
            List<Pharmacydetailsresponded> objreg = new List<Pharmacydetailsresponded>();
            var MedicineLabels = ApiConstants._gbconnection.Table<Pharmacydetailsresponded>().Where(x => x.PharmacyID.Equals(PharmacyID)).ToList();

            return MedicineLabels;
        }

        /// <summary>
        /// Both conditions must hold. For example, request 5 and pharmacy 9 return only rows with
        /// `MedicineRequestID` 5 and `PharmacyID` 9.
        /// </summary>
        public async Task<List<respondedpharmacieslist>> Getpharmacystatusfromdb(int PharmacyReqID, int PharmacyID)
        {
            List<respondedpharmacieslist> objreg = new List<respondedpharmacieslist>();
            var MedicineLabels = ApiConstants._gbconnection.Table<respondedpharmacieslist>().Where(x => x.MedicineRequestID.Equals(PharmacyReqID) && x.PharmacyID.Equals(PharmacyID)).ToList();

            return MedicineLabels;
        }
        /// <summary>
        /// Here `PharmacyReqID` is matched against `MedicineResponseID`, not `MedicineRequestID`,
        /// together with `PharmacyID`.
        /// </summary>
        public async Task<List<respondedpharmacieslist>> GetpharmacystatusfromdbResponseID(int PharmacyReqID, int PharmacyID)
        {
            List<respondedpharmacieslist> objreg = new List<respondedpharmacieslist>();
            var MedicineLabels = ApiConstants._gbconnection.Table<respondedpharmacieslist>().Where(x => x.MedicineResponseID.Equals(PharmacyReqID) && x.PharmacyID.Equals(PharmacyID)).ToList();

            return MedicineLabels;
        }

    }
}
