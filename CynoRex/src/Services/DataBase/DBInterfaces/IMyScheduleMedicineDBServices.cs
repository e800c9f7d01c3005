/*
 * Declares storage for scheduled medicines. A schedule model or a list of medicine details goes
 * in. Schedulemedicinedata or medicinedetails rows come back, filtered by prescription id,
 * schedule id or a date-time passed as a string.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface IMyScheduleMedicineDBServices
    {

        Task<bool> InsertScheduleMedicineDetailsAsync(SchedulesModel myschedulemedicinelist);
        Task<List<Schedulemedicinedata>> GetSchedulemedicinedataList();
        Task<List<Schedulemedicinedata>> GetSchedulemedicinetimingsList(int rxregularid);
        Task<List<Schedulemedicinedata>> GetSchedulemedicinedataListbydatetime(string datetime);
        Task<List<Schedulemedicinedata>> GetSchedulemedicinedataListbyMSID(int MSID);
        /// <summary>
        /// The only synchronous member here; every other one returns a Task.
        /// </summary>
        List<Schedulemedicinedata> GetSchedulemedicinedataListbyRxID(int RxId, string datetime);
        Task<bool> InsertScheduleMedicineDetailsListAsync(IList<ObjMedicineDetialslist> myschedulemedicinelist);
        Task<List<medicinedetails>> GetSchedulemedicinedetailsListbyMSID(int MSID);
        Task<bool> InsertSchedulelistAsync(SchedulesModel myschedulelist);
        /// <summary>
        /// Combines the date-time string filter with a schedule id.
        /// </summary>
        Task<List<Schedulemedicinedata>> GetSchemedListbydatetimescheID(string datetime, int ShedID);
    }
}
