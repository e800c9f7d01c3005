/*
 * Reads the locally stored history rows for one medicine request from the shared SQLite connection
 * in ApiConstants.
 */
using System.Collections.Generic;
using SQLite;
using CynoRex.PCLUtils;
using System.Threading.Tasks;
using System.Linq;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class PharmacyDBServices : IPharmacyDBServices
    {
        #region pharmacy

        #region history

        public async Task<List<localpharmmedreqhistory>> GetMedicineReqDrugsHistory(int medicineRequestID)
        {
            List<localpharmmedreqhistory> lst = new List<localpharmmedreqhistory>();
            // Matches MedicineRequestID exactly and runs synchronously, so the returned task is
            // already complete; an ID with no rows yields an empty list, not null.
            lst = ApiConstants._gbconnection.Table<localpharmmedreqhistory>().Where(p => p.MedicineRequestID == medicineRequestID).ToList();

            return lst;
        }
        #endregion


        #endregion
    }
}
