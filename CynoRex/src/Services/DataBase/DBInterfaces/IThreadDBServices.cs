/*
 * Declares synchronous list-based insert, delete and update for both the thread and rnthread
 * tables, with async list loads. The counts differ: the today-thread count returns int directly,
 * while the RN count is awaited as Task<int>.
 */
using CynoRex.Services.DataBase.Tables;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface IThreadDBServices
    {
        Task<List<thread>> LoadGetMyTodayThreadListFromDB();
        int LoadGetMyTodayThreadListFromDBcount();
        void InsertTodayThread(List<thread> GetMyThreadListSavetoDB);
        void DeleteTodayThread(List<thread> GetMyThreadListSavetoDB);
        void UpdateTodayThread(List<thread> GetMyThreadListSavetoDB);
        Task<List<rnthread>> LoadGetMyRNThreadListFromDB();
        Task<int> LoadGetMyRNThreadListFromDBcount();
        void InsertRNThread(List<rnthread> GetMyRNThreadListSavetoDB);
        void DeleteRNThread(List<rnthread> GetMyRNThreadListSavetoDB);
        void UpdateRNThread(List<rnthread> GetMyRNThreadListSavetoDB);
    }
}
