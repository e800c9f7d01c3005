/*
 * Declares async saving of a today-post model tagged with a calling-type string, and async
 * deletion of one post by thread id and post id.
 */
using CynoRex.Models.WebApiModelAsync;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface ITodayPostListDBServices
    {
        Task<bool> SaveTodayPostListToDB(TodayThreadPostDetailsListModel ObjTodayPostListFromThreadAPI, string Callingtype);
        Task<bool> DeleteTodayPostFromDB(int threadId, int postid);
    }
}
