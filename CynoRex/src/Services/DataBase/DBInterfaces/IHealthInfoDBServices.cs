/*
 * Declares the local-database contract for a user's health records: BMI, blood pressure,
 * allergies, diabetes, cholesterol and habits, plus history tables for BMI, diabetes, blood
 * pressure and cholesterol. Each record kind follows one pattern. An async insert takes a list of
 * web-API objects (the Obj… types) and returns Task<bool>. Synchronous get, update and delete
 * members work on the stored table row types instead, so updates and deletes take rows of that
 * type, such as the ones a get member returns.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface IHealthInfoDBServices
    {
        Task<bool> InsertUserBMIInfoDetailsAsync(List<ObjBMIINfoList> UserBMIDetailsListSavetoDB);
        /// <summary>
        /// Takes table rows, not the API list the insert above takes, so the rows come from
        /// GetUserBMIInfoDetails or are built as userhealthbmidetails.
        /// </summary>
        bool DeleteBMI(List<userhealthbmidetails> userBMIdetailslist);
        List<userhealthbmidetails> GetUserBMIInfoDetails();
        bool UpdateUserBMIInfoDetails(List<userhealthbmidetails> UserBMIDetailsListSavetoDB);


        Task<bool> InsertUserBPInfoDetailsAsync(List<ObjBPinfoList> UserBPDetailsListSavetoDB);
        bool DeleteBP(List<userhealthBPdetails> userBpdetailslist);
        List<userhealthBPdetails> GetUserBPInfoDetails();
        /// <summary>
        /// Blood pressure and allergies are the only record kinds with a lookup by an int key; the
        /// other get members return the whole table.
        /// </summary>
        List<userhealthBPdetails> selectUserBPInfoDetails(int NId);
        bool UpdateUserBPInfoDetails(List<userhealthBPdetails> UserBPDetailsListSavetoDB);


        /// <summary>
        /// Allergies have no delete member, unlike BMI, blood pressure, diabetes, cholesterol and
        /// habits.
        /// </summary>
        Task<bool> InsertUserAllergiesInfoDetailsAsync(List<ObjAllergiesInfoList> UserAllergiesDetailsListSavetoDB);
        List<userhealthallergiesdetails> GetUserAllergiesInfoDetails();
        List<userhealthallergiesdetails> GetUserAllergiesInfoDetailsbyAllerfiesID(int AllergiesID);
        bool UpdateUserAllergiesInfoDetails(List<userhealthallergiesdetails> UserAllergiesDetailsListSavetoDB);


        Task<bool> InsertUserDiabeticinfoDetailsAsync(List<ObjDiabeticInfoList> UserDiabeticDetailsListSavetoDB);
        bool DeleteDiabetics(List<userhealthDiabeticdetails> userDiadetailslist);
        List<userhealthDiabeticdetails> GetUserDiabeticInfoDetails();
        bool UpdateUserDiabeticInfoDetails(List<userhealthDiabeticdetails> UserDiabeticDetailsListSavetoDB);


        Task<bool> InsertUserCholesterolinfoDetailsAsync(List<ObjCholesterolInfoList> UserCholesterolDetailsListSavetoDB);
        bool DeleteCh(List<userhealthCholesteroldetails> userChdetailslist);
        List<userhealthCholesteroldetails> GetUserCholesterolInfoDetails();
        bool UpdateUserCholesterolInfoDetails(List<userhealthCholesteroldetails> UserCholesterolDetailsListSavetoDB);


        Task<bool> InsertUserHabitsinfoDetailsAsync(List<ObjUserHabitsList> UserHabitsDetailsListSavetoDB);
        List<userhealthHabitsdetails> GetUserHabitsInfoDetails();
        bool DeleteHabits(List<userhealthHabitsdetails> Habitsdetailslist);
        bool UpdateUserHabitsInfoDetails(List<userhealthHabitsdetails> UserHabitsDetailsListSavetoDB);


        /// <summary>
        /// The history kinds have only an insert and a get; none has an update or a delete.
        /// </summary>
        Task<bool> InsertBMIHistoryDetailsAsync(List<ObjBMIHistoryInfoList> BMIHistoryListSavetoDB);
        List<Userbmihistory> GetBMIHistoryDetails();


        /// <summary>
        /// It has no Async suffix, but it still returns Task&lt;bool&gt; and is awaited like the
        /// other inserts.
        /// </summary>
        Task<bool> InsertDiabeticHistoryDetails(List<ObjDiabeticHistoryInfoList> DiabeticDetailsList);
        List<UserDiabeticHistory> GetDiabeticHistory();


        Task<bool> InsertBPHistoryDetailsAsync(List<ObjBPHistoryInfoList> BPDetailsListtoDB);
        List<UserBPHistory> GetBPHistory();


        Task<bool> InsertCholesterolHistroyAsync(List<ObjCholesterolHistoryInfoList> CholesterolDetailsList);
        List<UserCholesterolHistory> GetCholesterolHistoryDetails();
    }
}
