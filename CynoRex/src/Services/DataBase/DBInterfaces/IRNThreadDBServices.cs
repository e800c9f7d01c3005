/*
 * Declares the store for RN threads and their forward-user lists. Inserts take lists of API
 * objects together with a PCLStorage IFolder. Reads return rnthread or forwardpostuserlist rows:
 * all of them, active or inactive ones, or those for one thread id. Most members are async, but
 * DeleteRNThread and UpdateRNThread are synchronous and take the row list directly.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface IRNThreadDBServices
    {
        Task<List<rnthread>> LoadGetMyRNThreadListFromDB();
        /// <summary>
        /// Along with the threads, the same call takes thread deletions and last thread numbers as
        /// separate lists, so one call carries all three.
        /// </summary>
        Task<bool> InsertRNThreadforAsync(List<ObjReportNowThreadDetailsList> GetMyRNThreadListSavetoDB, IFolder Foderpath, List<ObjReportNowThreadDelete> GetRNThreadDelete, List<ObjLastThreadNumber> GetRNLastThreadNumber);
        Task<bool> DeleteRNThreadAsync(int UserId);
        Task<List<rnthread>> GetMyRNThreadListFromDB(int ThreadID);
        void DeleteRNThread(List<rnthread> GetMyRNThreadListSavetoDB);
        void UpdateRNThread(List<rnthread> GetMyRNThreadListSavetoDB);
        /// <summary>
        /// Takes a single row plus a thread id and a masked-status string, unlike the list-based
        /// UpdateRNThread.
        /// </summary>
        Task<bool> UpdateRNThreadforAsync(rnthread GetMyRNThreadListSavetoDB, int Threadid, string maskedstatus);
        Task<bool> UpdateRNThreadMaskByThreadID(int ThreadID, string PropVal);
        Task<List<rnthread>> GetMyRNThreadListFromDBAll();
        Task<bool> DeleteRNThreadFromDB(int threadId);
        Task<bool> UpdateRNThreadAfterExitArchiveDB(int threadId, int _isdeleted);
        Task<bool> InsertRNThreadForwardUsersforAsync(List<ObjThreadUserList> GetMyRNThreadListSavetoDB, IFolder Foderpath);
        Task<bool> DeleteRNThreadForwardsByThreadIDAsync(int Threadid);
        Task<List<forwardpostuserlist>> GetMyRNThreadForwardUsersListFromDB(int threadid);
        Task<List<rnthread>> LoadGetMyRNThreadListActiveFromDB();
        Task<List<rnthread>> LoadGetMyRNThreadListINActiveFromDB();
    }
}
