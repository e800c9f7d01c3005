/*
 * Holds in-progress medicine schedule input in static fields: dosage and unit, timing lists, start
 * date, frequency, course, SOS, mode, image text and special instructions, plus login pin and
 * contact values. All data lives in statics, so every screen reads the same values and they
 * persist until overwritten.
 */
using CynoRex.Services.DataBase.Tables;
using System.Collections.Generic;
using CynoRex.Services.DataBase.MasterTables;


namespace CynoRex.Models
{
  public class MedicinesStaticFields
  {       
        /// <summary>
        /// The empty constructor neither resets nor reads the static fields; making an instance
        /// changes nothing.
        /// </summary>
        public MedicinesStaticFields()
        {

        }
        public static string Dosage = "";
        public static string DosageUOM = "";
        public static string DOsageUOMId = "";
        public static List<addmedicinescheduleRxTimings> MedicineTimings = new  List<addmedicinescheduleRxTimings>();
        /// <summary>
        /// A separate list from MedicineTimings; changing one does not change the other.
        /// </summary>
        public static List<addmedicinescheduleRxTimings> MedicineTimingsOldList = new List<addmedicinescheduleRxTimings>();
        public static List<rxtimingsmaster> RxTimingMaster = new List<rxtimingsmaster>();
        public static string MedStartDate = "";
        public static string FrequencyId = "";
        public static string CourseDuration = "";
        public static string CourseUnit = "";
        public static string RxRegularId = "";
        public static string SOSId = "";
        public static string ModeofType = "";
        public static string SOSText = "";
        public static string BlobImage = "";

        public static string OldLoginpin = "";
        public static string Mobilenumber = "";
        public static bool Isemergencycontact = false;
        /// <summary>
        /// CountryCode starts at 0 and Isemergencycontact at false until set.
        /// </summary>
        public static int CountryCode = 0;
        public static string SpecialInstructions = "";

    }
}
