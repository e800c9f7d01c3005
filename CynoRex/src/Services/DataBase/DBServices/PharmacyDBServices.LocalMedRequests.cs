/*
 * Reads pharmacy offers, responses and local medicine-request history from the shared SQLite
 * connection held in ApiConstants._gbconnection, each method running one table query and returning
 * the rows as a list. The history methods differ only in which Status strings they keep, and all
 * sort by MedicineRequestID descending, so higher IDs come first. No method awaits anything, so
 * each query runs on the caller's thread before its task is returned.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class PharmacyDBServices : IPharmacyDBServices
    {
        /// <summary>
        /// Keeps offers for pharmacy i that are public and whose Status is exactly the empty
        /// string.
        /// </summary>
        public async Task<List<pharmacyofferdetails>> GetPharmacyRespondedDetails(int i)
        {
            var pharmacyofferdetailsDetails =  new List<pharmacyofferdetails>();
            
            pharmacyofferdetailsDetails = ApiConstants._gbconnection.Table<pharmacyofferdetails>().Where(x => x.PharmacyID == i && x.Status=="" && x.IsPublic==true).ToList();
            return pharmacyofferdetailsDetails;

        }
        /// <summary>
        /// Here i is matched against MedicineResponseID, not a pharmacy ID.
        /// </summary>
        public async Task<List<comparerespondedpharmacyofferdetails>> GetcomparePharmacyRespondedDetails(int i)
        {
            var pharmacydetailsresponded = new List<comparerespondedpharmacyofferdetails>();
            pharmacydetailsresponded = ApiConstants._gbconnection.Table<comparerespondedpharmacyofferdetails>().Where(x => x.MedicineResponseID== i).ToList();
            return pharmacydetailsresponded;

        }

        /// <summary>
        /// Returns every responded row for pharmacy i, with no status filter.
        /// </summary>
        public async Task<List<Pharmacydetailsresponded>> GetPharmacyUncompleteDetails(int i)
        {
            var pharmacydetailsresponded = new List<Pharmacydetailsresponded>();
            pharmacydetailsresponded = ApiConstants._gbconnection.Table<Pharmacydetailsresponded>().Where(x => x.PharmacyID == i).ToList();
            return pharmacydetailsresponded;

        }
        /// <summary>
        /// Excludes six statuses, so anything else is kept, including any status not listed; for
        /// example a "Medicine Received" row appears here and also in the uncompleted list.
        /// </summary>
        public async Task<List<localpharmmedreqhistory>> GetAllActiveLocalMedReqDetails()
        {
            var localpharmmedreqhistory = new List<localpharmmedreqhistory>();
            localpharmmedreqhistory = ApiConstants._gbconnection.Table<localpharmmedreqhistory>().Where(x => x.Status != "Order Archieved" && x.Status != "Order UnDelivered" && x.Status != "Order Confirmed" && x.Status != "Delivery Initiated" && x.Status != "Out For Delivery" && x.Status != "Order Delivered").OrderByDescending(x => x.MedicineRequestID).ToList();
            return localpharmmedreqhistory;
        }
        public async Task<List<localpharmmedreqhistory>> GetAllLocalMedReqDetails()
        {
            var localpharmmedreqhistory = new List<localpharmmedreqhistory>();
            localpharmmedreqhistory = ApiConstants._gbconnection.Table<localpharmmedreqhistory>().OrderByDescending(x => x.MedicineRequestID).ToList();
            return localpharmmedreqhistory;
        }
        /// <summary>
        /// Despite the name, this keeps only "Order Delivered" rows; rows whose Status is "Order
        /// Archieved" come from GetAllArchivedLocalMedReqDetails.
        /// </summary>
        public async Task<List<localpharmmedreqhistory>> GetAllArchievedLocalMedReqDetails()
        {
            var localpharmmedreqhistory = new List<localpharmmedreqhistory>();
            localpharmmedreqhistory = ApiConstants._gbconnection.Table<localpharmmedreqhistory>().Where(x => x.Status == "Order Delivered").OrderByDescending(x => x.MedicineRequestID).ToList();
            return localpharmmedreqhistory;
        }
        /// <summary>
        /// Keeps six delivery-stage statuses; "Order Delivered" rows therefore also appear in the
        /// list above.
        /// </summary>
        public async Task<List<localpharmmedreqhistory>> GetAllUncompletedLocalMedReqDetails()
        {
            var localpharmmedreqhistory = new List<localpharmmedreqhistory>();
            localpharmmedreqhistory = ApiConstants._gbconnection.Table<localpharmmedreqhistory>().Where(x => x.Status == "Order UnDelivered" || x.Status == "Order Confirmed" || x.Status == "Delivery Initiated" || x.Status == "Out For Delivery" || x.Status == "Order Delivered" || x.Status== "Medicine Received").OrderByDescending(x => x.MedicineRequestID).ToList();
            return localpharmmedreqhistory;
        }
        /// <summary>
        /// Matches the status text exactly as spelled here, so it must stay identical to the stored
        /// value.
        /// </summary>
        public async Task<List<localpharmmedreqhistory>> GetAllArchivedLocalMedReqDetails()
        {
            var localpharmmedreqhistory = new List<localpharmmedreqhistory>();
            localpharmmedreqhistory = ApiConstants._gbconnection.Table<localpharmmedreqhistory>().Where(x => x.Status == "Order Archieved").OrderByDescending(x => x.MedicineRequestID).ToList();
            return localpharmmedreqhistory;
        }

    }

}
