/*
 * Reads and writes the local tables for a user's doctors, doctor places of practice and their
 * days, medicine schedules, prescriptions and prescription attachments, all through the shared
 * connection ApiConstants._gbconnection. The read methods return lists, and several of them catch
 * any database exception, write it to debug output and return an empty list instead. The two
 * insert methods copy incoming web API models into table rows one item at a time, turn 24-hour
 * time text into 12-hour text, and try Insert first with Update as the fallback. The methods read
 * no field of the class; each one works only through that connection.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        private byte[] _bytes;
        private string _Bytes;
        private static string _bytes_v1;
        private static byte[] _bytes_Med;

        #region ConversionDateTime
        public DateTime ObjDateTime;
        #endregion

        #region Fetching List of all userdoctorlist which stored in userdoctorlist DB

        /// <summary>
        /// Returns every userdoctorlist row whose ConnectionStatusID is 0, 1, 2 or 8.
        /// Table&lt;userdoctorlist&gt;().ToList() loads the whole table first, so the status filter
        /// runs in memory over all rows rather than in the query.
        /// </summary>
        public async Task<List<userdoctorlist>> getuserdoctorlistfromDB()
        {
            // A zero-length delay is awaited before the read; the query after it runs
            // synchronously on the shared connection.
            await Task.Delay(new TimeSpan(0));


            List<userdoctorlist> imsobjALlItems = new List<userdoctorlist>();

            #region Fetching All Doctod Items
            imsobjALlItems = ApiConstants._gbconnection.Table<userdoctorlist>().ToList().Where(x => x.ConnectionStatusID == 1 || x.ConnectionStatusID == 2 || x.ConnectionStatusID == 8 || x.ConnectionStatusID == 0).ToList();
            #endregion

            return imsobjALlItems;
        }



        /// <summary>
        /// Static, synchronous form of getuserdoctorlistfromDB with the same 0, 1, 2, 8 status
        /// filter, usable without an instance and without awaiting.
        /// </summary>
        public static List<userdoctorlist> getuserdoctorlistfromDBV()
        {
            List<userdoctorlist> imsobjALlItems = new List<userdoctorlist>();

            imsobjALlItems = ApiConstants._gbconnection.Table<userdoctorlist>().ToList().Where(x => x.ConnectionStatusID == 1 || x.ConnectionStatusID == 2 || x.ConnectionStatusID == 8 || x.ConnectionStatusID == 0).ToList();
            return imsobjALlItems;
        }

        /// <summary>
        /// Starts from a raw SQL query that keeps only rows whose IsUserDocotor column holds the
        /// text 'Yes', then filters in memory on status 1, 2 or 8. Unlike the two methods above,
        /// status 0 is dropped here, so a doctor row with ConnectionStatusID 0 never appears in
        /// this list.
        /// </summary>
        public static List<userdoctorlist> getuserdoctorlistfromDBFWD()
        {
            List<userdoctorlist> imsobjALlItems = new List<userdoctorlist>();

            imsobjALlItems = ApiConstants._gbconnection.Query<userdoctorlist>("SELECT * FROM userdoctorlist WHERE IsUserDocotor = 'Yes'").ToList().Where(x => x.ConnectionStatusID == 1 || x.ConnectionStatusID == 2 || x.ConnectionStatusID == 8).ToList();
            return imsobjALlItems;
        }
        #endregion

        #region Fetching List of all addmedicineschedule which stored in addmedicineschedule DB
        /// <summary>
        /// Returns every addmedicineschedule row with no filter and no exception handling, so a
        /// database error reaches the caller.
        /// </summary>
        public List<addmedicineschedule> getMyaddmedicineschedulefromDB()
        {
            List<addmedicineschedule> imsobjALlItems = new List<addmedicineschedule>();
            imsobjALlItems = ApiConstants._gbconnection.Table<addmedicineschedule>().ToList();
            return imsobjALlItems;
        }
        #endregion

        #region Fetching List of addmedicineschedule which stored in addmedicineschedule DB

        /// <summary>
        /// Returns the schedule rows whose MyRxRegularId equals the argument. Any exception is
        /// written with Debug.WriteLine and turned into an empty list, so a caller cannot tell a
        /// failed query from one with no matches.
        /// </summary>
        public List<addmedicineschedule> getMyaddmedicineschedulefromDBbyId(int MyRxRegularId)
        {
            try
            {
                List<addmedicineschedule> imsobjALlItems = new List<addmedicineschedule>();

                imsobjALlItems = ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.MyRxRegularId.Equals(MyRxRegularId)).ToList();
                return imsobjALlItems;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DB Error" + ex.Message);
                return new List<addmedicineschedule>();
            }
        }
        /// <summary>
        /// Same shape as getMyaddmedicineschedulefromDBbyId, but the argument, named MyRxRegularId,
        /// is compared against each row's MyMedicineId.
        /// </summary>
        public List<addmedicineschedule> getMyaddmedicineschedulefromDBbyMedId(int MyRxRegularId)
        {
            try
            {
                List<addmedicineschedule> imsobjALlItems = new List<addmedicineschedule>();

                imsobjALlItems = ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.MyMedicineId.Equals(MyRxRegularId)).ToList();
                return imsobjALlItems;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DB Error" + ex.Message);
                return new List<addmedicineschedule>();
            }
        }
        #endregion

        #region Fetching List of all userdoctorlist which stored in userdoctorlist DB

        /// <summary>
        /// Returns the doctor rows whose doctorid equals the argument with no ConnectionStatusID
        /// filter, so rows of any status come back; errors yield an empty list.
        /// </summary>
        public static List<userdoctorlist> getuserdoctorlistfromDBwithDId(int Doctorid)
        {
            try
            {
                List<userdoctorlist> imsobjALlItems = new List<userdoctorlist>();

                imsobjALlItems = ApiConstants._gbconnection.Table<userdoctorlist>().Where(x => x.doctorid.Equals(Doctorid)).ToList();
                return imsobjALlItems;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DB Error" + ex.Message);
                return new List<userdoctorlist>();
            }
        }

        /// <summary>
        /// Maps each incoming place-of-practice item to a doctorplaceofpractice row and writes it.
        /// The flag is set again for every item, so the result reports only the last item's write:
        /// true if its Insert or the Update fallback worked, false if both threw. An empty list
        /// writes nothing and returns false. Every exception is caught inside, so callers never see
        /// one.
        /// </summary>
        public static async Task<bool> InsertDocPractDetailstoDB(IList<Models.WebApiModelAsync.ObjDoctorPlaceofPracticeList> ObjDocPractice)
        {
            bool _isSuccess = false;
            try
            {
                doctorplaceofpractice ObjDocPracticeData = new doctorplaceofpractice();
                #region Doctor Place of Practice in Db


                if (ObjDocPractice.Count > 0)
                {
                    for (int i = 0; i < ObjDocPractice.Count; i++)
                    {
                        // A new row per item keeps values from the previous item out of this one;
                        // without it, a Fromtime that fails to parse would keep the earlier item's
                        // time.
                        ObjDocPracticeData = new doctorplaceofpractice();
                        ObjDocPracticeData.DoctorId = ObjDocPractice[i].DoctorId;
                        ObjDocPracticeData.DocplaceOfPracticeId = ObjDocPractice[i].DocplaceOfPracticeId;
                        ObjDocPracticeData.State = ObjDocPractice[i].State;
                        ObjDocPracticeData.District = ObjDocPractice[i].District;
                        ObjDocPracticeData.Subdivision = ObjDocPractice[i].Subdivision;
                        ObjDocPracticeData.CityTownVillage = ObjDocPractice[i].CityTownVillage;
                        ObjDocPracticeData.Locality = ObjDocPractice[i].Locality;
                        ObjDocPracticeData.Location = ObjDocPractice[i].Location;
                        ObjDocPracticeData.GooglePlaceId = ObjDocPractice[i].GooglePlaceId;
                        ObjDocPracticeData.Latitude = ObjDocPractice[i].Latitude;
                        ObjDocPracticeData.Longitude = ObjDocPractice[i].Longitude;
                        ObjDocPracticeData.RefreshDateTime = ObjDocPractice[i].RefreshDateTime;
                        ObjDocPracticeData.HosptialID = ObjDocPractice[i].HosptialID;
                        ObjDocPracticeData.DocPracticeTypeId = ObjDocPractice[i].DocPracticeTypeId;
                        ObjDocPracticeData.DocPracticeTypeName = ObjDocPractice[i].DocPracticeTypeName;
                        ObjDocPracticeData.HospitalName = ObjDocPractice[i].HospitalName;
                        ObjDocPracticeData.MobileNumber = ObjDocPractice[i].MobileNumber;
                        ObjDocPracticeData.POPracticeIsDeleted = ObjDocPractice[i].POPracticeIsDeleted;
                        // Only an exact empty string gives an empty MobNumber. Otherwise the
                        // country code and number are joined by a tab, for example CountryCode "C"
                        // and MobileNumber "M" give "C\tM"; a null MobileNumber takes this branch
                        // too and gives "C\t".
                        if (ObjDocPractice[i].MobileNumber == "")
                        {
                            ObjDocPracticeData.MobNumber = "";
                        }
                        else
                        {
                            ObjDocPracticeData.MobNumber = ObjDocPractice[i].CountryCode + "\t" + ObjDocPractice[i].MobileNumber;
                        }
                        ObjDocPracticeData.CountryCode = ObjDocPractice[i].CountryCode;
                        ObjDocPracticeData.CountryID = ObjDocPractice[i].CountryID;
                        //DoctorPlaceofPracticeFromTime
                        try
                        {
                            string _PTms = "";
                            string _frmtime = "";
                            // TimeSpan.Parse turns the text into hours and minutes, which are
                            // rewritten as 12-hour text. Traces: "14:05" gives 14 and 5, hours
                            // become 2 with PM, result "02:05 PM"; "00:30" gives hour 0, shown as
                            // 12 with AM, "12:30 AM"; "12:00" stays 12 with PM, "12:00 PM";
                            // "09:07" gives "09:07 AM". Text with a day part such as "1.02:00"
                            // keeps only Hours, 2, so the day is dropped. Null or unparsable text
                            // is caught below and Fromtime stays as the new row left it.
                            TimeSpan _PTime = TimeSpan.Parse(ObjDocPractice[i].Fromtime);
                            int _PHours = _PTime.Hours;
                            int _PMin = _PTime.Minutes;

                            string _amPm = "AM";
                            if (_PHours == 0)
                            {
                                _PHours = 12; // midnight
                            }
                            else if (_PHours == 12)
                            {
                                _amPm = "PM"; //noon
                            }
                            else if (_PHours > 12)
                            {
                                _PHours = _PHours - 12;
                                _amPm = "PM";
                            }
                            _frmtime = $"{_PHours.ToString().PadLeft(2, '0')}:{_PMin.ToString().PadLeft(2, '0')} {_amPm}";
                            _PTms = _PTms + _frmtime;

                            ObjDocPracticeData.Fromtime = _PTms;
                        }
                        catch (Exception _Gex)
                        {
                            _Gex.Message.ToString();
                        }
                        //DoctorPlaceofPracticeToTime
                        try
                        {
                            string _Totms = "";
                            string _Totime = "";
                            // The end time follows the same 12-hour rules as the start time, for
                            // example "18:30" becomes "06:30 PM".
                            TimeSpan _PTTime = TimeSpan.Parse(ObjDocPractice[i].Totime);
                            int _PTHours = _PTTime.Hours;
                            int _PTMin = _PTTime.Minutes;

                            string _amPm = "AM";
                            if (_PTHours == 0)
                            {
                                _PTHours = 12; // midnight
                            }
                            else if (_PTHours == 12)
                            {
                                _amPm = "PM"; //noon
                            }
                            else if (_PTHours > 12)
                            {
                                _PTHours = _PTHours - 12;
                                _amPm = "PM";
                            }
                            _Totime = $"{_PTHours.ToString().PadLeft(2, '0')}:{_PTMin.ToString().PadLeft(2, '0')} {_amPm}";
                            _Totms = _Totms + _Totime;

                            ObjDocPracticeData.Totime = _Totms;
                        }
                        catch (Exception _Tex)
                        {
                            _Tex.Message.ToString();
                        }
                        // Days is left empty on this row; per-day data goes to
                        // doctorplaceofpracticedays through InsertDocPractDaystoDB and is read
                        // back by DocplaceOfPracticeId.
                        ObjDocPracticeData.Days = "";
                        // Display text joins the two converted times with tabs around "to", for
                        // example "09:00 AM\tto\t01:00 PM". If either parse failed, that side
                        // holds whatever the field had on the new row.
                        ObjDocPracticeData.Timings = ObjDocPracticeData.Fromtime + "\tto\t" + ObjDocPracticeData.Totime;

                        ObjDocPracticeData.Createdby = ObjDocPractice[i].Createdby;
                        ObjDocPracticeData.Updatedby = ObjDocPractice[i].Updatedby;
                        ObjDocPracticeData.HospitalText = ObjDocPractice[i].HospitalText;
                        // When HospitalName is "Others" or empty, the free-text HospitalText is
                        // used as the shown hospital name; any other value, null included, is
                        // copied from HospitalName.
                        if ((ObjDocPractice[i].HospitalName == "Others") || (ObjDocPractice[i].HospitalName == ""))
                        {
                            ObjDocPracticeData.DoctorHospitalName = ObjDocPractice[i].HospitalText;
                        }
                        else
                        {
                            ObjDocPracticeData.DoctorHospitalName = ObjDocPractice[i].HospitalName;
                        }
                        try
                        {
                            // A null LanguageType is replaced by an empty string on both the
                            // incoming item and the stored row; a non-null value is copied to
                            // the stored row as it is.
                            if (ObjDocPractice[i].LanguageType == null)
                            {
                                ObjDocPractice[i].LanguageType = "";
                                ObjDocPracticeData.LanguageType = "";
                            }
                            else
                            {
                                ObjDocPracticeData.LanguageType = ObjDocPractice[i].LanguageType;
                            }
                        }
                        catch (Exception _ex)
                        {
                            // If anything in the LanguageType step throws, the stored row still
                            // gets an empty LanguageType so the write below can go on.
                            _ex.Message.ToString();
                            ObjDocPracticeData.LanguageType = "";


                        }

                        try
                        {
                            // Insert is tried first; if it throws, the same row is written with
                            // Update instead. Either success sets the flag to true for this item.
                            ApiConstants._gbconnection.Insert(ObjDocPracticeData);
                            _isSuccess = true;
                        }
                        catch (Exception _ex)
                        {
                            try
                            {
                                ApiConstants._gbconnection.Update(ObjDocPracticeData);
                                _isSuccess = true;
                            }
                            catch (Exception _exx)
                            {
                                _exx.Message.ToString();
                                // Both writes failed for this item, so the flag is false, but a
                                // later item in the loop can set it back to true.
                                _isSuccess = false;
                            }
                            _ex.Message.ToString();

                        }

                    }
                }




                #endregion

            }
            catch (Exception _Gex)
            {
                _Gex.Message.ToString();
            }

            return _isSuccess;

        }

        /// <summary>
        /// Same pattern as InsertDocPractDetailstoDB for the per-day rows: each item is copied, its
        /// times turned into 12-hour text, and written by Insert with Update as fallback. The
        /// result again reflects only the last item, and an empty list returns false.
        /// </summary>
        public static async Task<bool> InsertDocPractDaystoDB(IList<Models.WebApiModelAsync.ObjDoctorPlaceofPracticeDaysList> ObjDocPracticeDays)
        {
            bool _isSuccess = false;
            try
            {
                doctorplaceofpracticedays ObjDocPracticeData = new doctorplaceofpracticedays();
                #region Doctor Place of Practice in Db


                if (ObjDocPracticeDays.Count > 0)
                {
                    for (int i = 0; i < ObjDocPracticeDays.Count; i++)
                    {
                        // A new row per item keeps a failed time parse from reusing the previous
                        // item's Fromtime or Totime.
                        ObjDocPracticeData = new doctorplaceofpracticedays();
                        ObjDocPracticeData.DocplaceOfPracticeDaysId = ObjDocPracticeDays[i].DocplaceOfPracticeDaysId;
                        ObjDocPracticeData.DocplaceOfPracticeId = ObjDocPracticeDays[i].DocplaceOfPracticeId;
                        ObjDocPracticeData.DayId = ObjDocPracticeDays[i].DayId;
                        ObjDocPracticeData.DayNames = ObjDocPracticeDays[i].DayNames;
                        ObjDocPracticeData.DaySymbol = ObjDocPracticeDays[i].DaySymbol;
                        //DoctorPlaceofPracticeFromTime
                        try
                        {
                            string _PTms = "";
                            string _frmtime = "";
                            // Uses the same 24-hour to 12-hour rules as the place-of-practice
                            // times: "13:15" becomes "01:15 PM" and "00:00" becomes "12:00 AM".
                            TimeSpan _PTime = TimeSpan.Parse(ObjDocPracticeDays[i].Fromtime);
                            int _PHours = _PTime.Hours;
                            int _PMin = _PTime.Minutes;

                            string _amPm = "AM";
                            if (_PHours == 0)
                            {
                                _PHours = 12; // midnight
                            }
                            else if (_PHours == 12)
                            {
                                _amPm = "PM"; //noon
                            }
                            else if (_PHours > 12)
                            {
                                _PHours = _PHours - 12;
                                _amPm = "PM";
                            }
                            _frmtime = $"{_PHours.ToString().PadLeft(2, '0')}:{_PMin.ToString().PadLeft(2, '0')} {_amPm}";
                            _PTms = _PTms + _frmtime;

                            ObjDocPracticeData.Fromtime = _PTms;
                        }
                        catch (Exception _Gex)
                        {
                            _Gex.Message.ToString();
                        }
                        //DoctorPlaceofPracticeToTime
                        try
                        {
                            string _Totms = "";
                            string _Totime = "";
                            TimeSpan _PTTime = TimeSpan.Parse(ObjDocPracticeDays[i].Totime);
                            int _PTHours = _PTTime.Hours;
                            int _PTMin = _PTTime.Minutes;

                            string _amPm = "AM";
                            if (_PTHours == 0)
                            {
                                _PTHours = 12; // midnight
                            }
                            else if (_PTHours == 12)
                            {
                                _amPm = "PM"; //noon
                            }
                            else if (_PTHours > 12)
                            {
                                _PTHours = _PTHours - 12;
                                _amPm = "PM";
                            }
                            _Totime = $"{_PTHours.ToString().PadLeft(2, '0')}:{_PTMin.ToString().PadLeft(2, '0')} {_amPm}";
                            _Totms = _Totms + _Totime;

                            ObjDocPracticeData.Totime = _Totms;
                        }
                        catch (Exception _Tex)
                        {
                            _Tex.Message.ToString();
                        }
                        try
                        {
                            // Insert first, then Update on failure; both failing sets the flag to
                            // false for this item only.
                            ApiConstants._gbconnection.Insert(ObjDocPracticeData);
                            _isSuccess = true;
                        }
                        catch (Exception _ex)
                        {
                            try
                            {
                                ApiConstants._gbconnection.Update(ObjDocPracticeData);
                                _isSuccess = true;
                            }
                            catch (Exception _exx)
                            {
                                _exx.Message.ToString();
                                _isSuccess = false;
                            }
                            _ex.Message.ToString();

                        }

                    }
                }




                #endregion

            }
            catch (Exception _Gex)
            {
                _Gex.Message.ToString();
            }

            return _isSuccess;

        }

        /// <summary>
        /// Returns the place-of-practice rows whose DoctorId equals the argument; errors are logged
        /// and yield an empty list.
        /// </summary>
        public static List<doctorplaceofpractice> getdoctorPOPlistDBwithDId(int Doctorid)
        {
            try
            {
                List<doctorplaceofpractice> imsobjALlItems = new List<doctorplaceofpractice>();


                imsobjALlItems = ApiConstants._gbconnection.Table<doctorplaceofpractice>().Where(x => x.DoctorId.Equals(Doctorid)).ToList();
                return imsobjALlItems;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DB Error" + ex.Message);
                return new List<doctorplaceofpractice>();
            }
        }

        /// <summary>
        /// The argument is matched against each row's DocplaceOfPracticeId, so callers pass a
        /// place-of-practice id, such as one taken from a row returned by
        /// getdoctorPOPlistDBwithDId, not a doctor id.
        /// </summary>
        public static List<doctorplaceofpracticedays> getdoctorPOPDayslistDBwithDId(int Doctorplacid)
        {
            try
            {
                List<doctorplaceofpracticedays> imsobjALlItems = new List<doctorplaceofpracticedays>();


                imsobjALlItems = ApiConstants._gbconnection.Table<doctorplaceofpracticedays>().Where(x => x.DocplaceOfPracticeId.Equals(Doctorplacid)).ToList();
                return imsobjALlItems;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DB Error" + ex.Message);
                return new List<doctorplaceofpracticedays>();
            }
        }


        #endregion







        /// <summary>
        /// A null list returns false; otherwise each row is deleted in turn and true is returned,
        /// also for an empty list. There is no catch here, so an exception from Delete reaches the
        /// caller and rows deleted before it stay deleted.
        /// </summary>
        public bool Delete(List<userdoctorlist> userdoctorlist)
        {
            if (userdoctorlist == null)
                return false;
            foreach (var doctor in userdoctorlist)
                ApiConstants._gbconnection.Delete(doctor);
            return true;
        }

        public bool Update(List<userdoctorlist> userdoctorlist)
        {
            // True only when the list is non-null and UpdateAll reports as many changed rows as
            // the list holds; for example 3 rows passed and 2 updated gives false.
            return userdoctorlist != null && ApiConstants._gbconnection.UpdateAll(userdoctorlist) == userdoctorlist.Count;
        }

        public List<userdoctorlist> Select()
        {
            // Returns every userdoctorlist row with no status filter, unlike
            // getuserdoctorlistfromDB.
            return ApiConstants._gbconnection.Table<userdoctorlist>().ToList();
        }

        public async Task<List<mymedicineprescription>> getMyPharmacyRespondedListfromDBasync()
        {
            // Returns the prescriptions whose IsPharmacyResponded flag is true; the query runs
            // synchronously and the task is already complete when returned.
            return ApiConstants._gbconnection.Table<mymedicineprescription>().Where(x => x.IsPharmacyResponded).ToList();
        }

        public async Task<List<uploadprescriptionattachments>> PrescriptionAttachmentId(int prescriptionid)
        {
            // Returns the attachment rows for one prescription, matched on prescriptionid; zero
            // matches gives an empty list.
            return ApiConstants._gbconnection.Table<uploadprescriptionattachments>().Where(x => x.prescriptionid == prescriptionid).ToList();
        }

        public async Task<List<mymedicineprescription>> getMyPrescriptionBypresId(int PrescriptionID)
        {
            // Returns a list rather than one row, so a PrescriptionID with no match gives an empty
            // list and one with several rows gives all of them.
            return ApiConstants._gbconnection.Table<mymedicineprescription>().Where(x => x.PrescriptionID == PrescriptionID).ToList();
        }
    }
}
