/*
 * Plain data holder for a user-details response, made of a success flag, success and error
 * messages, and one list per kind of record such as contacts, addresses, BMI, blood pressure,
 * diabetic, cholesterol, allergies, habits and profile, plus history lists. It has no behaviour,
 * and every list stays null until assigned, so readers must check before iterating.
 */
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Sqlite;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;

namespace CynoRex.Models.WebApiModelAsync
{
   public class UserPersonalDetailsList
    {
       
           /// <summary>
           /// Outcome flag for the response; nothing in this class ties it to ErrorMessage being
           /// set or empty.
           /// </summary>
           public bool IsSuccessful { get; set; }

            /// <summary>
            /// Typed object rather than string, so readers must convert it before using it as text.
            /// </summary>
            public object SuccessMessage { get; set; }

            public object ErrorMessage { get; set; }

            /// <summary>
            /// Lists typed List&lt;object&gt; hold untyped entries, so callers must cast or inspect
            /// each element.
            /// </summary>
            public List<object> objUserPersonalDetails { get; set; }

            /// <summary>
            /// Declared as IList, unlike its siblings, so any IList implementation may be assigned
            /// here.
            /// </summary>
            public IList<ObjHSMemVerifyDetail> objHSMemVerifyDetails { get; set; }

            public List<ObjUserContactDetail> objUserContactDetails { get; set; }

            public List<ObjEmergencyContactDetail> objEmergencyContactDetails { get; set; }

            public List<ObjPostalAddressDetail> objPostalAddressDetails { get; set; }

            public List<object> objFriendsList { get; set; }

            public List<object> objFamilyMembers { get; set; }

            public List<object> objVerificationList { get; set; }

            public List<object> objGEOList { get; set; }

            public List<object> objLoginUserDetails { get; set; }

            public List<VerifyGeo> objUserVerifyList { get; set; }

            public List<ObjBMIINfoList> objBMIINfoList { get; set; }

            public List<object> objBMIMasterList { get; set; }

            public List<ObjAllergiesInfoList> objAllergiesInfoList { get; set; }

            public List<ObjBPinfoList> objBPinfoList { get; set; }

            public List<ObjDiabeticInfoList> objDiabeticInfoList { get; set; }

            public List<ObjCholesterolInfoList> objCholesterolInfoList { get; set; }

            public List<ObjUserHabitsList> objUserHabitsList { get; set; }

            public List<object> objUserDoctor { get; set; }

            public List<object> objUserFoodTimingsList { get; set; }

            public List<ObjUserPersonalProfileList> objUserPersonalProfileList { get; set; }

            public List<object> objchangePasswordList { get; set; }


            /// <summary>
            /// The history lists use a capitalised Obj prefix, unlike the current-value lists
            /// above.
            /// </summary>
            public List<ObjBMIHistoryInfoList> ObjBMIHistoryInfoList { get; set; }

            public List<ObjBPHistoryInfoList> ObjBPHistoryInfoList { get; set; }

            public List<ObjDiabeticHistoryInfoList> ObjDiabeticHistoryInfoList { get; set; }
           
            public List<ObjCholesterolHistoryInfoList> ObjCholesterolHistoryInfoList { get; set; }
       
    }
}
