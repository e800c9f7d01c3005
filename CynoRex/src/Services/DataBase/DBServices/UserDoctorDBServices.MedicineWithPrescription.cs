/*
 * Copies a user's prescribed medicines and their dose times from an RxandSosPrescforMed payload
 * into local tables, and reads them back. The two async insert methods first walk
 * ObjMyRxRegularRxSosList, then ObjMyRxTimingsList. For each item they build a table row, save the
 * photo thumbnail into the given folder, and build display text: a power, dosage and REG/SOS
 * summary for medicines, and a 12-hour clock string for timings. Each row is written through the
 * shared ApiConstants._gbconnection, trying Insert first and falling back to Update. The readers
 * return either the whole myrxregularrxsos table or the addmedicineschedule rows for one
 * MyMedicineId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using PCLStorage;
using CynoRex.Services.DataBase.Tables;
using Plugin.Connectivity;
using Newtonsoft.Json;
using CynoRex.Services.DataBase.DBInterfaces;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices :CynoRex.Services.DataBase.DBInterfaces.IUserDoctorDBServices
    {

        #region Insert or Update Local DB


        //Here we are getting MyRxRegularRxSosList , and there image downloading and store image in mobile devics , then store that img path in mobile db
        async public Task<bool> InsertmymedicinewithprescriptionfromDBAync(RxandSosPrescforMed mymedicineprescriptionlist, IFolder folder)
        {
            // Result flag. Every write below overwrites it, so the returned value reflects only
            // the last row attempted, not the whole batch; a failed row followed by a successful
            // one still returns true.
            bool IsMyRxRegularRxSosList = false;

            // A null payload returns false without touching the database; a payload whose lists
            // are null or empty also returns false.
            if (mymedicineprescriptionlist != null)
            {
                if (mymedicineprescriptionlist.ObjMyRxRegularRxSosList != null &&
                    mymedicineprescriptionlist.ObjMyRxRegularRxSosList.Count > 0)
                {
                    // Declared outside the loop, but every path through the power and dosage
                    // branches below reassigns both, so no text carries over from the previous
                    // medicine.
                    string Values = "";
                    string Values2 = "";

                    for (int i = 0; i < mymedicineprescriptionlist.ObjMyRxRegularRxSosList.Count; i++)
                    {
                        //Media cache image
                        addmedicineschedule Objaddmedicineschedule = new addmedicineschedule();
                        Objaddmedicineschedule.MyMedicineId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MyMedicineId;
                        Objaddmedicineschedule.UserId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].UserId;
                        Objaddmedicineschedule.ModeOfType = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].ModeOfType;
                        Objaddmedicineschedule.RxTypeId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].RxTypeId;
                        Objaddmedicineschedule.PowerId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].PowerUomName;
                         Objaddmedicineschedule.PowerUomName= mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].PowerUomName;
                         Objaddmedicineschedule.PowerUomId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].PowerUomId;
                         Objaddmedicineschedule.PowerUomIdValue =mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].PowerValue;
                        Objaddmedicineschedule.MedicineStartDate = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineStartDate;
                        Objaddmedicineschedule.MedicineName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineName;
                        Objaddmedicineschedule.Dosage = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].Dosage;
                        Objaddmedicineschedule.DosageuomId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].DosageuomId;
                        Objaddmedicineschedule.DosageUOMname = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].DosageUOMname;
                        Objaddmedicineschedule.Duration = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].Duration;
                        Objaddmedicineschedule.MedicineImageName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineImageName;
                        Objaddmedicineschedule.DurationUomName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].DurationUomName;
                        Objaddmedicineschedule.DurationUomId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].DurationUomId;
                        Objaddmedicineschedule.MedicineFrequencyId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineFrequencyId;
                        // Runs before the empty-thumbnail check; a null or non-Base64
                        // MedicinePhotoThumbnailBytes leaves ByteStream unset instead of failing
                        // the whole call. An empty
                        // string decodes to a zero-length array.
                        try
                        {
                            Objaddmedicineschedule.ByteStream = Convert.FromBase64String(mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes);
                        }
                        catch (Exception)
                        {
                            Objaddmedicineschedule.ByteStream = null;
                        }
						Objaddmedicineschedule.MedicinePhotoThumbnailBytes = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes;
                        Objaddmedicineschedule.RxTypeName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].RxTypeName;
                        Objaddmedicineschedule.RxTypeSymbol = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].RxTypeSymbol;
                        Objaddmedicineschedule.MedicineStartDate = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineStartDate;


                        Objaddmedicineschedule.IsSos = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].IsSos;
                        Objaddmedicineschedule.MyRxRegularId =mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MyRxRegularId;
                        Objaddmedicineschedule.MyRxSosId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MyRxSosId;
                        Objaddmedicineschedule.StatusID = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].StatusID;
                        Objaddmedicineschedule.RefreshDateTime = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].RefreshDateTime;
                        Objaddmedicineschedule.MedicineStatusname = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineStatusname;
                        Objaddmedicineschedule.SosText = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].SosText;
                        Objaddmedicineschedule.StatusDateTime = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].StatusDateTime;
                        Objaddmedicineschedule.SosText = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].SosText;

                        Objaddmedicineschedule.ScheduleId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].ScheduleId;
                        Objaddmedicineschedule.EntityTypeID = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].EntityTypeID;
                        Objaddmedicineschedule.IsCustom = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].IsCustom;
                        Objaddmedicineschedule.ReasonID = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].ReasonID;
                        Objaddmedicineschedule.ReasonName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].ReasonName;
                          Objaddmedicineschedule.MedicineFrequencyName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineFrequencyName;
						  var MedicineName = "";
						try
						{
							// Only an exact empty string selects the bundled placeholder image; a
							// null thumbnail still goes to the store call. Any exception thrown
							// there is caught below and also falls back to "res:medicine_image",
							// so PhotoLocalPath is always set.
							if (mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes != "")
							{
								// Writes the Base64 thumbnail as a file in the given folder under
								// the "MyMediPhotos" name, and keeps the returned path as the
								// row's local photo path.
								MedicineName = await PCLHsFileSystem.StoreThumbnailImagesFile_Basetobyte(folder, mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes, "MyMediPhotos");
								Objaddmedicineschedule.PhotoLocalPath = MedicineName;
							}
							else
							{
								Objaddmedicineschedule.PhotoLocalPath = string.Format("res:medicine_image");
							}
						}
						catch (Exception ex)
						{
							// The exception text is kept only in a local; the row is still saved,
							// just with the placeholder image path.
							var s = ex.ToString();
							Objaddmedicineschedule.PhotoLocalPath = string.Format("res:medicine_image");
						}





						// Power text is left empty when the value is "0.00" and the unit name is
						// empty, or non-null. So a zero power is hidden unless the unit name is
						// null. Otherwise the value is shown with its unit and a tab-pipe
						// separator.
						if (Objaddmedicineschedule.PowerUomIdValue == "0.00" && Objaddmedicineschedule.PowerUomName == "")
						{
							Values = "";
						}
						else
						{
							if (Objaddmedicineschedule.PowerUomIdValue == "0.00" && Objaddmedicineschedule.PowerUomName != null)
							{
								Values = "";
							}
							else
							{


								// Whole-number values are shortened: "500.00" with unit "mg"
								// becomes "500 mg\t | \t". The invariant culture makes '.' the
								// decimal point whatever the device locale is. A value such as
								// "2.50" does not contain ".00" and is used verbatim. A null
								// PowerValue throws here, outside any try, and ends the whole
								// method.
								if (Objaddmedicineschedule.PowerUomIdValue.Contains(".00"))
								{

									var strs = Convert.ToInt32(Math.Round(Convert.ToDouble(Objaddmedicineschedule.PowerUomIdValue, System.Globalization.CultureInfo.InvariantCulture)));
									Values = strs + " " + Objaddmedicineschedule.PowerUomName + "\t | \t";
								}
								else
								{
									Values = Objaddmedicineschedule.PowerUomIdValue + " " + Objaddmedicineschedule.PowerUomName + "\t | \t";
								}
							}



						}

						// Dosage follows the same rule as power, without the zero check: "1.00"
						// with "Tablet" gives "1 Tablet\t | \t", and "0.50" stays "0.50 Tablet\t |
						// \t". A null Dosage throws here and ends the method.
						if (Objaddmedicineschedule.Dosage.Contains(".00"))
						{
							var strs = Convert.ToInt32(Math.Round(Convert.ToDouble(Objaddmedicineschedule.Dosage, System.Globalization.CultureInfo.InvariantCulture)));
							Values2 = strs + " " + Objaddmedicineschedule.DosageUOMname + "\t | \t";
						}

						else
						{
							Values2 = Objaddmedicineschedule.Dosage + " " + Objaddmedicineschedule.DosageUOMname + "\t | \t";
						}
                        
                        

						// The summary ends with "REG" for RxRegular and "SOS" for RxSos. Any other
						// ModeOfType leaves the suffix empty.
						string lastvalues = "";
                        if (Objaddmedicineschedule.ModeOfType == "RxRegular")
                        {
                            lastvalues = "REG";
                        }
                        else if (Objaddmedicineschedule.ModeOfType == "RxSos")
                        {
                            lastvalues = "SOS";
                        }
						// Example: power "500.00" mg, dosage "1.00" Tablet, mode RxRegular gives
						// "500 mg\t | \t1 Tablet\t | \tREG".
						Objaddmedicineschedule.Values = Values + Values2 + lastvalues;

                        try
                        {
                            // A row with no regular id gets one derived from its SOS id, so it is
                            // not stored with zero. For example, MyRxSosId 12 gives MyRxRegularId
                            // 10011.
                            if (Objaddmedicineschedule.MyRxRegularId == 0)
                            {
                                Objaddmedicineschedule.MyRxRegularId = 9999 + Objaddmedicineschedule.MyRxSosId;
                            }
                            // Insert is tried first. If it throws for any reason, including a row
                            // that already exists, the same object is written with Update instead.
                            ApiConstants._gbconnection.Insert(Objaddmedicineschedule);
							
                            IsMyRxRegularRxSosList = true;
                        }
                        catch (Exception ex)
                        {

							var x = ex.Message;
                            try
                            {
                                // The Update fallback. Success marks the flag true even though the
                                // Insert failed.
                                ApiConstants._gbconnection.Update(Objaddmedicineschedule);
                                IsMyRxRegularRxSosList = true;

                            }
                            catch (Exception ex1)
                            {
								var x1 = ex1.Message;
                                // Both writes failed for this medicine; the loop still continues
                                // with the next item, and a later success sets the flag back to
                                // true.
                                IsMyRxRegularRxSosList = false;
                            }
                        }
                       
                    }
                }

                //here We getting count from RxTimings 

                if (mymedicineprescriptionlist.ObjMyRxTimingsList != null && mymedicineprescriptionlist.ObjMyRxTimingsList.Count > 0)
                {
                    // Timings are processed even when the medicine list was null or empty, and
                    // each timing row is written independently of the medicine rows above.
                    for (int i = 0; i < mymedicineprescriptionlist.ObjMyRxTimingsList.Count; i++)
                    {
                        addmedicinescheduleRxTimings Objmyrxtimeslist = new addmedicinescheduleRxTimings();

                        Objmyrxtimeslist.MyRxTimingsId = mymedicineprescriptionlist.ObjMyRxTimingsList[i].MyRxTimingsId;
                        Objmyrxtimeslist.RxTimingId = mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTimingId;
                        Objmyrxtimeslist.RxTimingName = mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTimingName;
                        Objmyrxtimeslist.MyRxRegularId = mymedicineprescriptionlist.ObjMyRxTimingsList[i].MyRxRegularId;
                        Objmyrxtimeslist.RxTime = mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTime;

                        try
                        {
                            string Values = "";
                            string outputFormat = "";
                            // RxTime must parse as a TimeSpan, e.g. "14:30". A null or unparseable
                            // value is caught below and leaves Timings unset, but the row is still
                            // inserted. Hours is only the hour component, so any day part is
                            // ignored.
                            TimeSpan time12 = TimeSpan.Parse(mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTime);

                            int hours = time12.Hours;
                            int minutes = time12.Minutes;

                            string amOrPm = "AM";

                            // Converts 24-hour to 12-hour time: 0 becomes 12 AM, 12 stays 12 PM,
                            // and 13 to 23 lose 12 and become PM. For example, 00:05 becomes
                            // "12:05 AM" and 14:30 becomes "02:30 PM".
                            if (hours == 0)                           // midnight
                            {
                                hours = 12;
                            }

                            else if (hours == 12)                     // noon
                            {
                                amOrPm = "PM";
                            }

                            else if (hours > 12)                  // after noon
                            {
                                hours -= 12;
                                amOrPm = "PM";
                            }

                            // Hours and minutes are zero-padded to two digits, so 9:05 becomes
                            // "09:05 AM".
                            outputFormat = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), amOrPm);


                            // Values starts empty here, so Timings ends up holding just the
                            // formatted time.
                            Values += outputFormat;

                            Objmyrxtimeslist.Timings = Values;
                        }
                        catch (Exception ex)
                        {
							var k = ex.Message;
                        }

                        // Same insert-then-update pattern as for medicines. In this method,
                        // failing both writes sets the flag false.
                        try
                        {
                            ApiConstants._gbconnection.Insert(Objmyrxtimeslist);
                            IsMyRxRegularRxSosList = true;
                        }
                        catch (Exception ex)
                        {

							var k = ex.Message;
                            try
                            {
								ApiConstants._gbconnection.Update(Objmyrxtimeslist);
								IsMyRxRegularRxSosList = true;
							}
							catch (Exception ex33)
							{
								var fg = ex33.Message;
								IsMyRxRegularRxSosList = false;
							}
						}
                    }
                }
            }
            // True only if the last write attempted, a timing row if any exist and otherwise a
            // medicine row, succeeded.
            return IsMyRxRegularRxSosList;
        }


		/// <summary>
		/// Static version of the instance method above with the same mapping and display rules. The
		/// one difference is that a timing row whose Insert and Update both fail leaves the flag
		/// unchanged instead of setting it false.
		/// </summary>
		public static async Task<bool> InsertMyMedicineDBAync(RxandSosPrescforMed mymedicineprescriptionlist, IFolder folder)
		{
			// As above, the flag is overwritten per row, so it reports only the most recent
			// write's outcome, with the timing exception noted at the Update fallback below.
			bool IsMyRxRegularRxSosList = false;

			if (mymedicineprescriptionlist != null)
			{
				if (mymedicineprescriptionlist.ObjMyRxRegularRxSosList != null &&
					mymedicineprescriptionlist.ObjMyRxRegularRxSosList.Count > 0)
				{
					string Values = "";
					string Values2 = "";

					// Each medicine is handled fully (row build, thumbnail file, display text,
					// write) before the next one starts, and each thumbnail store is awaited in
					// turn.
					for (int i = 0; i < mymedicineprescriptionlist.ObjMyRxRegularRxSosList.Count; i++)
					{
						//Media cache image
						addmedicineschedule Objaddmedicineschedule = new addmedicineschedule();
						Objaddmedicineschedule.MyMedicineId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MyMedicineId;
						Objaddmedicineschedule.UserId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].UserId;
						Objaddmedicineschedule.ModeOfType = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].ModeOfType;
						Objaddmedicineschedule.RxTypeId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].RxTypeId;
						Objaddmedicineschedule.PowerId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].PowerUomName;
						Objaddmedicineschedule.PowerUomName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].PowerUomName;
						Objaddmedicineschedule.PowerUomId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].PowerUomId;
						Objaddmedicineschedule.PowerUomIdValue =mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].PowerValue;
						Objaddmedicineschedule.MedicineStartDate = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineStartDate;
						Objaddmedicineschedule.MedicineName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineName;
						Objaddmedicineschedule.Dosage = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].Dosage;
						Objaddmedicineschedule.DosageuomId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].DosageuomId;
						Objaddmedicineschedule.DosageUOMname = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].DosageUOMname;
						Objaddmedicineschedule.Duration = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].Duration;
						Objaddmedicineschedule.MedicineImageName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineImageName;
						Objaddmedicineschedule.DurationUomName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].DurationUomName;
						Objaddmedicineschedule.DurationUomId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].DurationUomId;
						Objaddmedicineschedule.MedicineFrequencyId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineFrequencyId;
						// A null or non-Base64 thumbnail leaves ByteStream unset instead of failing
						// the whole call.
						try
						{
							Objaddmedicineschedule.ByteStream = Convert.FromBase64String(mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes);
						}
						catch (Exception)
						{
							Objaddmedicineschedule.ByteStream = null;
						}
						Objaddmedicineschedule.MedicinePhotoThumbnailBytes = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes;
						Objaddmedicineschedule.RxTypeName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].RxTypeName;
						Objaddmedicineschedule.RxTypeSymbol = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].RxTypeSymbol;
						Objaddmedicineschedule.MedicineStartDate = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineStartDate;


						Objaddmedicineschedule.IsSos = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].IsSos;
						Objaddmedicineschedule.MyRxRegularId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MyRxRegularId;
						Objaddmedicineschedule.MyRxSosId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MyRxSosId;
						Objaddmedicineschedule.StatusID = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].StatusID;
						Objaddmedicineschedule.RefreshDateTime = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].RefreshDateTime;
						Objaddmedicineschedule.MedicineStatusname = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineStatusname;
						Objaddmedicineschedule.SosText = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].SosText;
						Objaddmedicineschedule.StatusDateTime = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].StatusDateTime;
						Objaddmedicineschedule.SosText = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].SosText;

						Objaddmedicineschedule.ScheduleId = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].ScheduleId;
						Objaddmedicineschedule.EntityTypeID = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].EntityTypeID;
						Objaddmedicineschedule.IsCustom = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].IsCustom;
						Objaddmedicineschedule.ReasonID = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].ReasonID;
						Objaddmedicineschedule.ReasonName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].ReasonName;
						Objaddmedicineschedule.MedicineFrequencyName = mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicineFrequencyName;
						var MedicineName = "";
						try
						{
							// An empty thumbnail string, or any exception while storing the file,
							// leaves PhotoLocalPath as the bundled placeholder
							// "res:medicine_image".
							if (mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes != "")
							{
								MedicineName = await PCLHsFileSystem.StoreThumbnailImagesFile_Basetobyte(folder, mymedicineprescriptionlist.ObjMyRxRegularRxSosList[i].MedicinePhotoThumbnailBytes, "MyMediPhotos");
								Objaddmedicineschedule.PhotoLocalPath = MedicineName;
							}
							else
							{
								Objaddmedicineschedule.PhotoLocalPath = string.Format("res:medicine_image");
							}
						}
						catch (Exception ex)
						{
							var s = ex.ToString();
							Objaddmedicineschedule.PhotoLocalPath = string.Format("res:medicine_image");
						}





						// Same power display rules as the instance method: zero power is hidden
						// unless the unit name is null, ".00" values are rounded to an integer,
						// and other values are kept verbatim. A null PowerValue or Dosage throws
						// out of the method.
						if (Objaddmedicineschedule.PowerUomIdValue == "0.00" && Objaddmedicineschedule.PowerUomName == "")
						{
							Values = "";
						}
						else
						{
							if (Objaddmedicineschedule.PowerUomIdValue == "0.00" && Objaddmedicineschedule.PowerUomName != null)
							{
								Values = "";
							}
							else
							{


								if (Objaddmedicineschedule.PowerUomIdValue.Contains(".00"))
								{

									var strs = Convert.ToInt32(Math.Round(Convert.ToDouble(Objaddmedicineschedule.PowerUomIdValue, System.Globalization.CultureInfo.InvariantCulture)));
									Values = strs + " " + Objaddmedicineschedule.PowerUomName + "\t | \t";
								}
								else
								{
									Values = Objaddmedicineschedule.PowerUomIdValue + " " + Objaddmedicineschedule.PowerUomName + "\t | \t";
								}
							}



						}

						if (Objaddmedicineschedule.Dosage.Contains(".00"))
						{
							var strs = Convert.ToInt32(Math.Round(Convert.ToDouble(Objaddmedicineschedule.Dosage, System.Globalization.CultureInfo.InvariantCulture)));
							Values2 = strs + " " + Objaddmedicineschedule.DosageUOMname + "\t | \t";
						}

						else
						{
							Values2 = Objaddmedicineschedule.Dosage + " " + Objaddmedicineschedule.DosageUOMname + "\t | \t";
						}



						string lastvalues = "";
						if (Objaddmedicineschedule.ModeOfType == "RxRegular")
						{
							lastvalues = "REG";
						}
						else if (Objaddmedicineschedule.ModeOfType == "RxSos")
						{
							lastvalues = "SOS";
						}
						// For example, power "2.50" ml, dosage "5.00" ml and mode RxSos give "2.50
						// ml\t | \t5 ml\t | \tSOS".
						Objaddmedicineschedule.Values = Values + Values2 + lastvalues;
						
						try
						{
							// A zero regular id is replaced with 9999 plus the SOS id, e.g.
							// MyRxSosId 3 gives 10002.
							if (Objaddmedicineschedule.MyRxRegularId == 0)
							{
								Objaddmedicineschedule.MyRxRegularId = 9999 + Objaddmedicineschedule.MyRxSosId;
							}
							ApiConstants._gbconnection.Insert(Objaddmedicineschedule);

							IsMyRxRegularRxSosList = true;
						}
						catch (Exception)
						{
							// The Insert failed, so the row is written with Update; this
							// overwrites the flag with the Update's outcome.
							try
							{
								ApiConstants._gbconnection.Update(Objaddmedicineschedule);
								IsMyRxRegularRxSosList = true;

							}
							catch (Exception ex1)
							{
								var x = ex1.Message;
								IsMyRxRegularRxSosList = false;
							}
						}

					}
				}

				//here We getting count from RxTimings 

				if (mymedicineprescriptionlist.ObjMyRxTimingsList != null && mymedicineprescriptionlist.ObjMyRxTimingsList.Count > 0)
				{
					for (int i = 0; i < mymedicineprescriptionlist.ObjMyRxTimingsList.Count; i++)
					{
						addmedicinescheduleRxTimings Objmyrxtimeslist = new addmedicinescheduleRxTimings();

						Objmyrxtimeslist.MyRxTimingsId = mymedicineprescriptionlist.ObjMyRxTimingsList[i].MyRxTimingsId;
						Objmyrxtimeslist.RxTimingId = mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTimingId;
						Objmyrxtimeslist.RxTimingName = mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTimingName;
						Objmyrxtimeslist.MyRxRegularId = mymedicineprescriptionlist.ObjMyRxTimingsList[i].MyRxRegularId;
						Objmyrxtimeslist.RxTime = mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTime;

						try
						{
							string Values = "";
							string outputFormat = "";
							// A parse failure is caught and leaves Timings unset, and the row is
							// written without it; for example, "21:15" becomes "09:15 PM".
							TimeSpan time12 = TimeSpan.Parse(mymedicineprescriptionlist.ObjMyRxTimingsList[i].RxTime);

							int hours = time12.Hours;
							int minutes = time12.Minutes;

							string amOrPm = "AM";

							if (hours == 0)                           // midnight
							{
								hours = 12;
							}

							else if (hours == 12)                     // noon
							{
								amOrPm = "PM";
							}

							else if (hours > 12)                  // after noon
							{
								hours -= 12;
								amOrPm = "PM";
							}

							outputFormat = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), minutes.ToString().PadLeft(2, '0'), amOrPm);


							Values += outputFormat;

							Objmyrxtimeslist.Timings = Values;
						}
						catch (Exception ex)
						{
							var k = ex.Message;
						}

						// Each timing row is inserted, or updated if the Insert throws.
						try
						{
							ApiConstants._gbconnection.Insert(Objmyrxtimeslist);
							IsMyRxRegularRxSosList = true;
						}
						catch (Exception ex)
						{

							var k = ex.Message;
							try
							{
								ApiConstants._gbconnection.Update(Objmyrxtimeslist);
								IsMyRxRegularRxSosList = true;
							}
							catch (Exception ex33)
							{
								// Unlike the instance method, a failed Update here does not change
								// the flag, so it keeps the value from the previous write.
								var fg = ex33.Message;

							}
						}
					}
				}
			}
			// Reports the outcome of the last write that changed the flag.
			return IsMyRxRegularRxSosList;
		}


		#endregion



		/// <summary>
		/// Copies each myrxregularrxsos item into a new row object and inserts it. There is no
		/// Update fallback, so a row that fails to insert is skipped and the loop moves on. A null
		/// or empty list returns false.
		/// </summary>
		public static bool InsertmyrxregularrxsosListfromDB(List<myrxregularrxsos> mymedicineprescriptionlist)
        {
            bool IsMyRxRegularRxSosList = false;
            if (mymedicineprescriptionlist != null && mymedicineprescriptionlist.Count > 0)
            {

                for (int i = 0; i < mymedicineprescriptionlist.Count; i++)
                {

                    myrxregularrxsos Objaddmedicineschedule = new myrxregularrxsos();

                    Objaddmedicineschedule.MyMedicineId = mymedicineprescriptionlist[i].MyMedicineId;
                    Objaddmedicineschedule.UserId = mymedicineprescriptionlist[i].UserId;
                    Objaddmedicineschedule.RxTypeId = mymedicineprescriptionlist[i].RxTypeId;
                    Objaddmedicineschedule.MedicineName = mymedicineprescriptionlist[i].MedicineName;
                    Objaddmedicineschedule.PowerValue = mymedicineprescriptionlist[i].PowerValue;
                    Objaddmedicineschedule.PowerId = mymedicineprescriptionlist[i].PowerId;
                    Objaddmedicineschedule.PowerUomName = mymedicineprescriptionlist[i].PowerUomName;
                    Objaddmedicineschedule.PowerUomId = mymedicineprescriptionlist[i].PowerUomId;
                    Objaddmedicineschedule.Dosage = mymedicineprescriptionlist[i].Dosage;
                    Objaddmedicineschedule.DosageuomId = mymedicineprescriptionlist[i].DosageuomId;
                    Objaddmedicineschedule.Duration = mymedicineprescriptionlist[i].Duration;
                    Objaddmedicineschedule.DurationUomName = mymedicineprescriptionlist[i].DurationUomName;

                    // Built from the value and unit name verbatim, with none of the ".00" trimming
                    // used above: for example, "500.00" and "mg" give "500.00 mg".
                    Objaddmedicineschedule.PowerWithUnit = Objaddmedicineschedule.PowerValue + " " + Objaddmedicineschedule.PowerUomName;
                   

                    Objaddmedicineschedule.DurationUomId = mymedicineprescriptionlist[i].DurationUomId;
                    Objaddmedicineschedule.MedicineFrequencyId = mymedicineprescriptionlist[i].MedicineFrequencyId;

                    //Media cache Image name
                    Objaddmedicineschedule.MedicinePhotoThumbnailBytes = mymedicineprescriptionlist[i].MedicinePhotoThumbnailBytes;
                    Objaddmedicineschedule.MedicineThumbnail = mymedicineprescriptionlist[i].MedicineThumbnail;


                    Objaddmedicineschedule.MedicineImageName = mymedicineprescriptionlist[i].MedicineImageName;

                    Objaddmedicineschedule.IsSos = mymedicineprescriptionlist[i].IsSos;
                    Objaddmedicineschedule.MyRxRegularId = mymedicineprescriptionlist[i].MyRxRegularId;

                    Objaddmedicineschedule.MyRxSosId = mymedicineprescriptionlist[i].MyRxSosId;

                    Objaddmedicineschedule.SosText = mymedicineprescriptionlist[i].SosText;
                    Objaddmedicineschedule.ModeOfType = mymedicineprescriptionlist[i].ModeOfType;
                    Objaddmedicineschedule.ByteStream = mymedicineprescriptionlist[i].ByteStream;


                    try
                    {
                        // Only Insert is tried. The flag follows each row's result, so the return
                        // reflects the last item only.
                        ApiConstants._gbconnection.Insert(Objaddmedicineschedule);
                        IsMyRxRegularRxSosList = true;
                    }
                    catch (Exception)
                    {
                        IsMyRxRegularRxSosList = false;
                    }
                }
            }
            // False for a null or empty list, otherwise the result of the last Insert.
            return IsMyRxRegularRxSosList;
        }



        //Get MyRxRegularRxSosList From Database 
        public List<myrxregularrxsos> getmyrxregularrxsoswithMId()
        {
            // Returns every row of the myrxregularrxsos table; despite the name, nothing is
            // filtered by medicine id. The list created here is simply replaced by the query
            // result.
            List<myrxregularrxsos> Viewprescription = new List<myrxregularrxsos>();
            Viewprescription = ApiConstants._gbconnection.Table<myrxregularrxsos>().ToList();
            return Viewprescription;
        }

		async public Task<List<addmedicineschedule>> getmyrxregularrxsoswithMIdasync(int MyMedicineId)
		{
			List<addmedicineschedule> Viewprescription = new List<addmedicineschedule>();
			// The ? placeholder is bound to MyMedicineId. The method contains no await, so the
			// query runs synchronously and the returned task has already finished.
			Viewprescription = ApiConstants._gbconnection.Query<addmedicineschedule>("select * from addmedicineschedule where MyMedicineId = ?", MyMedicineId);
			return Viewprescription;
		}
		/// <summary>
		/// Static twin of the instance query above, with the same SQL and the same synchronous
		/// behaviour, for callers without a service instance.
		/// </summary>
		async public static Task<List<addmedicineschedule>> getmyrxregularrxsoswithMIdasyncstatic(int MyMedicineId)
		{
			List<addmedicineschedule> Viewprescription = new List<addmedicineschedule>();
			Viewprescription = ApiConstants._gbconnection.Query<addmedicineschedule>("select * from addmedicineschedule where MyMedicineId = ?", MyMedicineId);
			return Viewprescription;
		}
		
	}
}
