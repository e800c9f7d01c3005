/*
 * Declares one async member that saves a whole RNThreadPostDetailsListModel and reports through a
 * bool.
 */
using CynoRex.Models.WebApiModelAsync;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface IRNPostListDBServices
    {
        Task<bool> SaveRNPostListToDB(RNThreadPostDetailsListModel ObjTodayPostListFromThreadAPI);
    }
}
