/*
 * Copies a downloaded prescription into local tables and reads it back. InsertMedicinefromDBAync
 * turns each regular or SOS medicine into an addmedicineschedule row and each dose time into an
 * addmedicinescheduleRxTimings row. It stores any thumbnail as an image file and precomputes a
 * display string and a 12-hour time label. The lookup methods then fetch rows by schedule,
 * regular, SOS or timing id. Every method reads and writes through the one shared connection
 * ApiConstants._gbconnection, so rows written by the insert method are what the getters return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices: IUserDoctorDBServices
    {

        /// <summary>
        /// Medicines are written before timings. Each write tries Insert first and falls back to
        /// Update on any exception, so reloading a prescription already stored overwrites the
        /// matching rows instead of failing. The returned flag is overwritten by every write, so it
        /// reports only the last row handled: true if that Insert succeeded, false if it fell back
        /// to Update. It is also false when the argument is null or both lists are empty.
        /// </summary>
        public async static Task<bool> InsertMedicinefromDBAync(RxandSosPrescforMed mymedicineprescriptionlist, IFolder Folder)
        {
            bool issuccessfullyinserted = false;
            if (mymedicineprescriptionlist != null)
            {
                if (mymedicineprescriptionlist.ObjMyRxRegularRxSosList != null && mymedicineprescriptionlist.ObjMyRxRegularRxSosList.Count > 0)
                {
                    // Declared outside the loop but reassigned on every pass before use, so no
                    // text carries over from one medicine to the next.
                    string powerandunit = "";
                    string dosage = "";
                    for (int j = 0; j < mymedicineprescriptionlist.ObjMyRxRegularRxSosList.Count; j++)
                    {
                        addmedicineschedule Objaddmedicineschedule = new addmedicineschedule();
                        Objaddmedicineschedule.MyMedicineId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MyMedicineId;
                        Objaddmedicineschedule.UserId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].UserId;
                        Objaddmedicineschedule.ModeOfType = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].ModeOfType;
                        Objaddmedicineschedule.RxTypeId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].RxTypeId;
                        Objaddmedicineschedule.PowerId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].PowerUomName;
                        Objaddmedicineschedule.PowerUomName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].PowerUomName;
                        Objaddmedicineschedule.PowerUomId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].PowerUomId;
                        Objaddmedicineschedule.PowerUomIdValue = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].PowerValue;
                        // A start date that is null, empty or the literal text "null" is stored as
                        // an empty string, so later readers only need to test for "".
                        if (mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineStartDate != null && mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineStartDate != "" && mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineStartDate != "null")
                        {
                            Objaddmedicineschedule.MedicineStartDate = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineStartDate;
                        }
                        else
                        {
                            Objaddmedicineschedule.MedicineStartDate = "";
                        }

                        Objaddmedicineschedule.MedicineName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineName;
                        Objaddmedicineschedule.Dosage = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].Dosage;
                        Objaddmedicineschedule.DosageuomId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].DosageuomId;
                        Objaddmedicineschedule.DosageUOMname = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].DosageUOMname;
                        Objaddmedicineschedule.Duration = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].Duration;
                        Objaddmedicineschedule.MedicineImageName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineImageName;
                        Objaddmedicineschedule.DurationUomName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].DurationUomName;
                        Objaddmedicineschedule.DurationUomId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].DurationUomId;
                        Objaddmedicineschedule.MedicineFrequencyId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineFrequencyId;
                        // ByteStream holds the decoded thumbnail bytes, and
                        // MedicinePhotoThumbnailBytes keeps the original base64 text alongside
                        // them.
                        Objaddmedicineschedule.ByteStream = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicinePhotoThumbnailBytes == null ? null : Convert.FromBase64String(mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicinePhotoThumbnailBytes);
                        Objaddmedicineschedule.MedicinePhotoThumbnailBytes = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicinePhotoThumbnailBytes;
                        Objaddmedicineschedule.RxTypeName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].RxTypeName;
                        Objaddmedicineschedule.RxTypeSymbol = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].RxTypeSymbol;
                        // End dates are cleaned the same way as start dates: null, "" or "null"
                        // become "".
                        if (mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineEndDate != null && mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineEndDate != "" && mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineEndDate != "null")
                        {
                            Objaddmedicineschedule.MedicineEndDate = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineEndDate;
                        }
                        else
                        {
                            Objaddmedicineschedule.MedicineEndDate = "";
                        }

                        Objaddmedicineschedule.IsSos = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].IsSos;
                        Objaddmedicineschedule.MyRxRegularId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MyRxRegularId;
                        Objaddmedicineschedule.MyRxSosId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MyRxSosId;
                        Objaddmedicineschedule.StatusID = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].StatusID;
                        Objaddmedicineschedule.RefreshDateTime = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].RefreshDateTime;
                        Objaddmedicineschedule.MedicineStatusname = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineStatusname;
                        Objaddmedicineschedule.StatusDateTime = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].StatusDateTime;
                        Objaddmedicineschedule.SosText = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].SosText;
                        Objaddmedicineschedule.ScheduleId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].ScheduleId;
                        Objaddmedicineschedule.EntityTypeID = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].EntityTypeID;
                        Objaddmedicineschedule.IsCustom = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].IsCustom;
                        Objaddmedicineschedule.ReasonID = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].ReasonID;
                        Objaddmedicineschedule.MedicineFrequencyName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineFrequencyName;
                        Objaddmedicineschedule.MyRxIsDeleted = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MyRxIsDeleted;
                        Objaddmedicineschedule.MyRxIsUpdated = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MyRxIsUpdated;
                        // A StatusID of 1 leaves MedStatusname blank. Any other status copies the
                        // server's status name, so only those statuses get a name in that field.
                        if (mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].StatusID == 1)
                        {

                            Objaddmedicineschedule.MedStatusname = "";
                        }
                        else
                        {
                            Objaddmedicineschedule.MedStatusname = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicineStatusname;

                        }

                        // The thumbnail is written as a file in the "MyMediPhotos" folder, and the
                        // returned path is kept on the row. When there is no thumbnail, or saving
                        // throws, the row gets the resource reference "res:medicine_image"
                        // instead, so PhotoLocalPath is never left empty.
                        string PhotoLocalPath = "";

                        try
                        {
                            if (mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicinePhotoThumbnailBytes != "" && mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicinePhotoThumbnailBytes != null)
                            {
                                PhotoLocalPath = await PCLHsFileSystem.StoreThumbnailImagesFile_Basetobyte(Folder, mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].MedicinePhotoThumbnailBytes, "MyMediPhotos");
                                Objaddmedicineschedule.PhotoLocalPath = PhotoLocalPath;
                            }
                            else
                            {
                                Objaddmedicineschedule.PhotoLocalPath = string.Format("res:medicine_image");
                            }

                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                            Objaddmedicineschedule.PhotoLocalPath = string.Format("res:medicine_image");
                        }




                        // A missing reason name becomes "" on both the new row and the source
                        // item, so the caller's object is changed as well.
                        try
                        {
                            if (mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].ReasonName == null)
                            {
                                mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].ReasonName = "";
                                Objaddmedicineschedule.ReasonName = "";
                            }
                            else
                            {
                                Objaddmedicineschedule.ReasonName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[j].ReasonName;
                            }

                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }

                        if (Objaddmedicineschedule.PowerUomIdValue == "0.00" && Objaddmedicineschedule.PowerUomName == "")
                        {
                            powerandunit = "";
                        }
                        // A power of "0.00" with a non-null unit name gives no power text at all.
                        // This check also covers the empty-unit case tested just above, because ""
                        // is not null.
                        if (Objaddmedicineschedule.PowerUomIdValue == "0.00" && Objaddmedicineschedule.PowerUomName != null)
                        {
                            powerandunit = "";
                        }
                        else if (Objaddmedicineschedule.PowerUomIdValue.Contains(".00"))
                        {
                            // Parsing with InvariantCulture means "250.00" is always read with "."
                            // as the decimal point, whatever the device locale is.
                            int powervalue = Convert.ToInt32(Math.Round(Convert.ToDouble(Objaddmedicineschedule.PowerUomIdValue, CultureInfo.InvariantCulture)));
                            powerandunit = powervalue.ToString() + " " + Objaddmedicineschedule.PowerUomName + @"	" + @" | " + @"	";
                        }
                        else
                        {
                            powerandunit = Objaddmedicineschedule.PowerUomIdValue + " " + Objaddmedicineschedule.PowerUomName + @"	" + @" | " + @"	";
                        }


                        // Dosage is formatted the same way as power. For example, "1.00" with
                        // "tablet" becomes "1 tablet", followed by the same tab-pipe-tab
                        // separator.
                        if (Objaddmedicineschedule.Dosage.Contains(".00"))
                        {
                            int dosagevalue = Convert.ToInt32(Math.Round(Convert.ToDouble(Objaddmedicineschedule.Dosage, CultureInfo.InvariantCulture)));
                            dosage = dosagevalue.ToString() + " " + Objaddmedicineschedule.DosageUOMname + @"	" + @" | " + @"	";
                        }
                        else
                        {
                            dosage = Objaddmedicineschedule.Dosage + " " + Objaddmedicineschedule.DosageUOMname + @"	" + @" | " + @"	";
                        }




                        // The server mode names map to a short tag: "RxRegular" gives "REG" and
                        // "RxSos" gives "SOS". Any other mode adds nothing.
                        string modeOfTypevalue = "";
                        if (Objaddmedicineschedule.ModeOfType == "RxRegular")
                        {
                            modeOfTypevalue = "REG";
                        }
                        else if (Objaddmedicineschedule.ModeOfType == "RxSos")

                        {
                            modeOfTypevalue = "SOS";
                        }
                        // The concatenated summary line is stored on the row. For example, "250
                        // mg\t | \t1 tablet\t | \tREG", or just "1 tablet\t | \tSOS" when the
                        // power is zero.
                        Objaddmedicineschedule.Values = powerandunit + dosage + modeOfTypevalue;

                        // SOS medicines arrive with MyRxRegularId 0, so they are given 9999 plus
                        // their SOS id instead. For example, SOS id 5 becomes 10004. That value is
                        // what GetRxRegularIDFromDB must be called with to find such a row.
                        if (Objaddmedicineschedule.MyRxRegularId == 0)
                        {
                            Objaddmedicineschedule.MyRxRegularId = 9999 + Objaddmedicineschedule.MyRxSosId;
                        }



                        try
                        {
                            ApiConstants._gbconnection.Insert(Objaddmedicineschedule);
                            issuccessfullyinserted = true;
                        }

                        catch (Exception ex)
                        {
                            ApiConstants._gbconnection.Update(Objaddmedicineschedule); issuccessfullyinserted = false;
                        }

                    }

                }


                // Timing rows link back to their medicine through MyRxRegularId and are stored
                // whether or not the medicine list above was present.
                if (mymedicineprescriptionlist.ObjMyRxTimingsList != null && mymedicineprescriptionlist.ObjMyRxTimingsList.Count > 0)
                {
                    for (int i = 0; i < mymedicineprescriptionlist.ObjMyRxTimingsList.Count; i++)
                    {
                        addmedicinescheduleRxTimings alarmRxTimings = new addmedicinescheduleRxTimings();
                        alarmRxTimings.MyRxTimingsId = mymedicineprescriptionlist.ObjMyRxTimingsList[i].MyRxTimingsId;
                        alarmRxTimings.RxTimingId = mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTimingId;
                        alarmRxTimings.RxTimingName = mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTimingName;
                        alarmRxTimings.MyRxRegularId = mymedicineprescriptionlist.ObjMyRxTimingsList[i].MyRxRegularId;
                        alarmRxTimings.RxTime = mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTime;
                        try
                        {
                            alarmRxTimings.ScheduleId = mymedicineprescriptionlist.ObjMyRxTimingsList[i].ScheduleId;
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();

                        }
                        // RxTime is parsed as a TimeSpan and converted to a padded 12-hour label.
                        // For example, "14:05" gives "02:05 PM", "00:30" gives "12:30 AM" and
                        // "12:15" gives "12:15 PM". If parsing fails, the exception is swallowed,
                        // Timings keeps whatever value the new object had, and the row is still
                        // written.
                        try
                        {
                            string time = "";

                            string displaytime = "";

                            TimeSpan span = TimeSpan.Parse(mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTime);

                            // Hours is the hour component only, from 0 to 23, so any whole days in
                            // the parsed span are ignored.
                            int hours = span.Hours;

                            int minutes = span.Minutes;

                            string amorpm = "AM";

                            if (hours == 0)
                            {

                                hours = 12;

                            }
                            else if (hours == 12)
                            {

                                amorpm = "PM";

                            }
                            else if (hours > 12)
                            {

                                hours = hours - 12;

                                amorpm = "PM";
                            }
                            displaytime = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), amorpm);
                            time = time + displaytime;
                            alarmRxTimings.Timings = time;
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        try

                        {
                            // As with medicines, an Insert that throws is retried as an Update of
                            // the same object, and the flag records which of the two paths this
                            // row took.
                            ApiConstants._gbconnection.Insert(alarmRxTimings);
                            issuccessfullyinserted = true;
                        }

                        catch (Exception ex)
                        {
                            ApiConstants._gbconnection.Update(alarmRxTimings);
                            issuccessfullyinserted = false;
                        }
                    }
                }


            }
            return issuccessfullyinserted;
        }

        /// <summary>
        /// The query runs on a thread-pool task through Task.Factory.StartNew, so callers can await
        /// it without blocking their own thread. It returns every medicine row whose ScheduleId
        /// equals the argument, or an empty list if none match.
        /// </summary>
        public static async Task<List<addmedicineschedule>> GetMedicineByScheduleId(int scheduleid)
        {
            var medicinelistfromdatabase = await Task<List<addmedicineschedule>>.Factory.StartNew(() =>
            {

                return ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.ScheduleId.Equals(scheduleid)).ToList();
            });
            return medicinelistfromdatabase;
        }

        /// <summary>
        /// This is a synchronous lookup on the calling thread. For SOS rows, pass the
        /// 9999-plus-SOS-id value assigned during insert, not 0.
        /// </summary>
        public static List<addmedicineschedule> GetRxRegularIDFromDB(int MyRxRegularId)
        {
            List<addmedicineschedule> MedicineListFromDB = new List<addmedicineschedule>();

            // The empty list created above is always replaced by the query result.
            MedicineListFromDB = ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.MyRxRegularId.Equals(MyRxRegularId)).ToList();
            return MedicineListFromDB;
        }
        /// <summary>
        /// This matches on MyRxSosId as it came from the server, which is the same id that was used
        /// to derive the regular id of an SOS row.
        /// </summary>
        public static List<addmedicineschedule> GetRxSOSIDFromDB(int MySOSId)
        {
            List<addmedicineschedule> MedicineListFromDB = new List<addmedicineschedule>();
            MedicineListFromDB = ApiConstants._gbconnection.Table<addmedicineschedule>().Where(x => x.MyRxSosId.Equals(MySOSId)).ToList();
            return MedicineListFromDB;
        }

        /// <summary>
        /// Returns the timing rows for one medicine, sorted by their raw RxTime text.
        /// </summary>
        public static List<addmedicinescheduleRxTimings> GetMyRxTimingsfromDB(int MyRxRegularId)
        {
            List<addmedicinescheduleRxTimings> MymedTime = new List<addmedicinescheduleRxTimings>();
            // All matching rows are loaded into memory first, then sorted. The sort compares
            // strings, so times are in clock order only when their hours are zero-padded; for
            // example, "9:00" would sort after "10:00".
            MymedTime = (from t in ApiConstants._gbconnection.Table<addmedicinescheduleRxTimings>().Where(x => x.MyRxRegularId.Equals(MyRxRegularId)).ToList() select t).OrderBy(a => a.RxTime).ToList();
            return MymedTime;



        }
    }
}
