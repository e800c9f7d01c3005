/*
 * Reads and writes FAI records in the local database through the shared connection
 * ApiConstants._gbconnection, which every method here uses. The getters filter one table by an id
 * or a status and return plain lists. The four Insert methods each take a list of web API models
 * and copy every item into a table row. They derive display text such as a doctor title, a slash
 * date, a dose summary or a 12-hour time, then save the row with Insert and fall back to Update
 * when Insert throws. Some null or empty text fields in the incoming models are set to "" in
 * place, so callers see their input changed.
 */
#region PortableLibraries
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

using PCLStorage;
using Plugin.Connectivity;
using System.Net.Http.Headers;
#endregion

#region CustomPortableLibraries
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models;
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
#endregion

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        //FAI List Model Db List
        public static List<failist> GetFAIInActiveListfromDb()
        {
            List<failist> faiList = new List<failist>();
            // The first ToList runs the FAIStatusID filter against the table and loads the rows,
            // so the sort that parses FAIDate runs in memory. Rows are ordered newest date first
            // and, for equal dates, by higher FAIID first. FAIDate must be in dd-MM-yyyy form.
            // ParseExact throws on null or any other text, and that exception leaves this method,
            // so one such row fails the whole read. When no row matches, the result is an empty
            // list.
            return ApiConstants._gbconnection.Table<failist>().Where(x => x.FAIStatusID == 4).ToList().OrderByDescending(x => DateTime.ParseExact(x.FAIDate, "dd-MM-yyyy", null)).ThenByDescending(x => x.FAIID).ToList();
        }

        //FAI Details List of Med Model Db List
        public static List<pafaimedicinedetails> GetFAIMedListfromDb(int faiid)
        {
            List<pafaimedicinedetails> faidetailMedList = new List<pafaimedicinedetails>();
            // Returns every medicine row whose FAIID equals faiid, in table order, or an empty
            // list when none match; nothing is sorted here.
            return ApiConstants._gbconnection.Table<pafaimedicinedetails>().Where(x => x.FAIID == faiid).ToList();
        }

        /// <summary>
        /// Copies each report model into a pafaireportdetails row and saves it. The method has no
        /// await, so it runs to the end synchronously and returns a completed task. A null list
        /// throws on Count, and an empty list saves nothing and returns false. The result reflects
        /// only the last item: each item sets res again, so a later success hides an earlier
        /// failure, and a later failure hides earlier successes.
        /// </summary>
        public static async Task<bool> InsertFAIReportAsyncDB(IList<ObjFaIReportList> ReportlistsaveDb)
        {
            bool res = false;
            if (ReportlistsaveDb.Count > 0)
            {
                for (int i = 0; i < ReportlistsaveDb.Count; i++)
                {
                    pafaireportdetails ObjFAIDetList = new pafaireportdetails();
                    ObjFAIDetList.FAIID = ReportlistsaveDb[i].FAIID;
                    ObjFAIDetList.FAIRepPresMedId = ReportlistsaveDb[i].FAIRepPresMedId;
                    ObjFAIDetList.ReportId = ReportlistsaveDb[i].ReportId;
                    ObjFAIDetList.IsReport = ReportlistsaveDb[i].IsReport;
                    ObjFAIDetList.IsPrescription = ReportlistsaveDb[i].IsPrescription;
                    ObjFAIDetList.IsMedicine = ReportlistsaveDb[i].IsMedicine;
                    // The doctor title is normalised so every name starts with "Dr.". A name that
                    // has "Dr." anywhere is kept as it is. A name with "Dr" but no dot has every
                    // "Dr" replaced, so "Dr Rao" becomes "Dr. Rao". Any other name gets the
                    // prefix, so "Rao" becomes "Dr.Rao" with no space. A null DoctorFullName
                    // is kept as null.
                    if (ReportlistsaveDb[i].DoctorFullName == null || ReportlistsaveDb[i].DoctorFullName.Contains("Dr."))
                    {
                        ObjFAIDetList.DoctorFullName = ReportlistsaveDb[i].DoctorFullName;
                    }
                    else if (ReportlistsaveDb[i].DoctorFullName.Contains("Dr"))
                    {
                        ObjFAIDetList.DoctorFullName = ReportlistsaveDb[i].DoctorFullName.Replace("Dr", "Dr.");
                    }
                    else
                    {
                        ObjFAIDetList.DoctorFullName = "Dr." + ReportlistsaveDb[i].DoctorFullName;
                    }
                    ObjFAIDetList.UserID = ReportlistsaveDb[i].UserID;
                    ObjFAIDetList.TestID = ReportlistsaveDb[i].TestID;
                    ObjFAIDetList.TestName = ReportlistsaveDb[i].TestName;
                    ObjFAIDetList.ReportTypeID = ReportlistsaveDb[i].ReportTypeID;
                    ObjFAIDetList.ReportTypeName = ReportlistsaveDb[i].ReportTypeName;
                    ObjFAIDetList.DoctorID = ReportlistsaveDb[i].DoctorID;
                    ObjFAIDetList.DiagnosticCenterID = ReportlistsaveDb[i].DiagnosticCenterID;
                    ObjFAIDetList.DiagnosticCenterName = ReportlistsaveDb[i].DiagnosticCenterName;
                    ObjFAIDetList.DiagnosticMasterCenterName = ReportlistsaveDb[i].DiagnosticMasterCenterName;
                    ObjFAIDetList.TestOtherCode = ReportlistsaveDb[i].TestOtherCode;
                    ObjFAIDetList.DiagnosticOtherCode = ReportlistsaveDb[i].DiagnosticOtherCode;
                    ObjFAIDetList.DiagnosticUserDefinedName = ReportlistsaveDb[i].DiagnosticUserDefinedName;
                    ObjFAIDetList.UserDefinedReportName = ReportlistsaveDb[i].UserDefinedReportName;
                    ObjFAIDetList.DateOfReport = ReportlistsaveDb[i].DateOfReport;
                    ObjFAIDetList.ReportStatus = ReportlistsaveDb[i].ReportStatus;
                    try
                    {
                        // DateFormat gets DateOfReport rewritten from dd-MM-yyyy to dd/MM/yyyy,
                        // keeping the same digits with slashes in place of hyphens. In a .NET
                        // custom format the slash stands for the current culture's date separator,
                        // so the output follows that culture. A null or differently shaped
                        // DateOfReport makes ParseExact throw, and the catch then stores the raw
                        // text.
                        DateTime lastupdatedate = DateTime.ParseExact(ReportlistsaveDb[i].DateOfReport, "dd-MM-yyyy", null);
                        var newtodaydate = lastupdatedate.ToString("dd/MM/yyyy");
                        ObjFAIDetList.DateFormat = newtodaydate;
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message;
                        ObjFAIDetList.DateFormat = ReportlistsaveDb[i].DateOfReport;
                    }
                    try
                    {
                        // Null and empty LanguageType both become "", and the caller's model is
                        // also set to "", so later readers of the input see the same value.
                        if (ReportlistsaveDb[i].LanguageType == null || ReportlistsaveDb[i].LanguageType == "")
                        {
                            ReportlistsaveDb[i].LanguageType = "";
                            ObjFAIDetList.LanguageType = "";
                        }
                        else
                        {
                            ObjFAIDetList.LanguageType = ReportlistsaveDb[i].LanguageType.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message;
                    }

                    // The row's shared display fields are filled from report data. DoctorName
                    // carries the user-defined report name, FAIDate the raw report date and
                    // ProblemDetails the doctor name as normalised above, so this step depends on
                    // the title step running first.
                    ObjFAIDetList.DoctorName = ObjFAIDetList.UserDefinedReportName;
                    ObjFAIDetList.FAIDate = ObjFAIDetList.DateOfReport;
                    ObjFAIDetList.ProblemDetails = ObjFAIDetList.DoctorFullName;
                    ObjFAIDetList.IsProbDetails = true;

                    try
                    {
                        // Insert is tried first. If it throws, for example because a row with the
                        // same key already exists, Update writes over the stored row. Only when
                        // both throw is res set to false, and the loop goes on to the next item
                        // either way.
                        ApiConstants._gbconnection.Insert(ObjFAIDetList);
                        res = true;
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message;
                        try
                        {
                            ApiConstants._gbconnection.Update(ObjFAIDetList);
                            res = true;
                        }
                        catch (Exception ex1)
                        {
                            res = false;
                            string str1 = ex1.Message;
                        }
                    }
                }

            }
            return res;
        }

        /// <summary>
        /// Copies each prescription model into a pafaiprescridetails row and saves it with the same
        /// Insert-then-Update step as the report method. It completes synchronously, returns false
        /// for an empty list, and takes its result from the last item only.
        /// </summary>
        public static async Task<bool> InsertFAIPrescriptionsAsyncDB(IList<ObjFaIPrescriptionList> PrescriListsaveDb)
        {
            bool res = false;
            if (PrescriListsaveDb.Count > 0)
            {
                pafaiprescridetails ObjPreslists;
                for (int i = 0; i < PrescriListsaveDb.Count; i++)
                {
                    ObjPreslists = new pafaiprescridetails();
                    ObjPreslists.FAIRepPresMedId = PrescriListsaveDb[i].FAIRepPresMedId;
                    ObjPreslists.FAIID = PrescriListsaveDb[i].FAIID;
                    ObjPreslists.IsReport = PrescriListsaveDb[i].IsReport;
                    ObjPreslists.IsPrescription = PrescriListsaveDb[i].IsPrescription;
                    ObjPreslists.IsMedicine = PrescriListsaveDb[i].IsMedicine;
                    ObjPreslists.UserId = PrescriListsaveDb[i].UserId;
                    ObjPreslists.DoctorID = PrescriListsaveDb[i].DoctorID;
                    ObjPreslists.DateOfPrescription = PrescriListsaveDb[i].DateOfPrescription;
                    ObjPreslists.HospitalName = PrescriListsaveDb[i].HospitalName;
                    ObjPreslists.MyMedicineId = PrescriListsaveDb[i].MyMedicineId;
                    // The "Dr." prefix is added here with no check of the name. A null name gives
                    // just "Dr.", because concatenating null adds nothing.
                    ObjPreslists.DoctorFullName = "Dr."+PrescriListsaveDb[i].DoctorFullName;
                    ObjPreslists.RefreshDateTime = PrescriListsaveDb[i].RefreshDateTime;
                    ObjPreslists.DoctorName = PrescriListsaveDb[i].DoctorFullName;
                    ObjPreslists.CreatedBy = PrescriListsaveDb[i].CreatedBy;
                    ObjPreslists.UpdatedBy = PrescriListsaveDb[i].UpdatedBy;
                    ObjPreslists.PrescriptionEndDate = PrescriListsaveDb[i].PrescriptionEndDate;
                    ObjPreslists.ProbDetails = PrescriListsaveDb[i].ProblemDetails;
                    ObjPreslists.StatusID = PrescriListsaveDb[i].StatusID;
                    ObjPreslists.PrescriptionStatusName = PrescriListsaveDb[i].PrescriptionStatusName;
                    ObjPreslists.StatusDatetime = PrescriListsaveDb[i].StatusDatetime;
                    ObjPreslists.IsPharmacyResponded = PrescriListsaveDb[i].IsPharmacyResponded;
                    ObjPreslists.DateOfPrescription = PrescriListsaveDb[i].DateOfPrescription;
                    if (PrescriListsaveDb[i].LanguageType == null || PrescriListsaveDb[i].LanguageType == "")
                    {
                        ObjPreslists.LanguageType = ""; 
                    }
                    else
                    {
                        ObjPreslists.LanguageType = PrescriListsaveDb[i].LanguageType;
                    }
                    try
                    {
                        // Uses the same dd-MM-yyyy to dd/MM/yyyy conversion as the report method,
                        // applied to DateOfPrescription. A null or mismatched date is stored
                        // unchanged.
                        DateTime lastupdatedate = DateTime.ParseExact(PrescriListsaveDb[i].DateOfPrescription, "dd-MM-yyyy", null);
                        var newtodaydate = lastupdatedate.ToString("dd/MM/yyyy");
                        ObjPreslists.DateFormat = newtodaydate;
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message;
                        ObjPreslists.DateFormat = PrescriListsaveDb[i].DateOfPrescription;
                    }
                    // DoctorName ends up as the prefixed DoctorFullName, replacing the raw name
                    // assigned earlier.
                    ObjPreslists.DoctorName = ObjPreslists.DoctorFullName;
                    ObjPreslists.FAIDate = ObjPreslists.DateOfPrescription;
                    ObjPreslists.IsProbDetails = true;
                    // ProblemDetails falls back to HospitalName when the model's problem text is
                    // null or empty. ProbDetails above keeps the model's value as it came, empty
                    // or not.
                    if (PrescriListsaveDb[i].ProblemDetails != "" && PrescriListsaveDb[i].ProblemDetails != null)
                    {
                        ObjPreslists.ProblemDetails = PrescriListsaveDb[i].ProblemDetails;
                    }
                    else
                    {
                        ObjPreslists.ProblemDetails = PrescriListsaveDb[i].HospitalName;
                    }

                    #region Saving Prescription
                    try
                    {
                        // Uses the same Insert-then-Update save, and res is set again for every
                        // item.
                        ApiConstants._gbconnection.Insert(ObjPreslists);
                        res = true;
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message;
                        try
                        {
                            ApiConstants._gbconnection.Update(ObjPreslists);
                            res = true;

                        }
                        catch (Exception exx)
                        {
                            string str1 = exx.Message;
                            res = false;
                        }
                    }
                    #endregion
                }
            }
            return res;
        }

        /// <summary>
        /// Copies each medicine model into a pafaimedicinedetails row, stores its thumbnail in
        /// Folder, builds a one-line dose summary and saves the row. It is the only method here
        /// that awaits, for the thumbnail write, so items are still handled one after another. An
        /// empty list returns false, and the result comes from the last item.
        /// </summary>
        public static async Task<bool> InsertFAIMedicinesAsyncDB(IList<ObjFaIMedicineList> MedicineListsaveDb, IFolder Folder)
        {
            bool res = false;
            if (MedicineListsaveDb.Count > 0)
            {

                for (int j = 0; j < MedicineListsaveDb.Count; j++)
                {
                    pafaimedicinedetails Objmedicines = new pafaimedicinedetails();
                    Objmedicines.FAIRepPresMedId = MedicineListsaveDb[j].FAIRepPresMedId;
                    Objmedicines.FAIID = MedicineListsaveDb[j].FAIID;
                    Objmedicines.IsReport = MedicineListsaveDb[j].IsReport;
                    Objmedicines.IsPrescription = MedicineListsaveDb[j].IsPrescription;
                    Objmedicines.IsMedicine = MedicineListsaveDb[j].IsMedicine;
                    Objmedicines.MyRegSosId = MedicineListsaveDb[j].MyRegSosId;
                    Objmedicines.MyRxSosId = MedicineListsaveDb[j].MyRxSosId;
                    Objmedicines.CreatedBy = MedicineListsaveDb[j].CreatedBy;
                    Objmedicines.UpdatedBy = MedicineListsaveDb[j].UpdatedBy;
                    Objmedicines.UserId = MedicineListsaveDb[j].UserId;
                    Objmedicines.ModeOfType = MedicineListsaveDb[j].ModeOfType;
                    Objmedicines.RxTypeId = MedicineListsaveDb[j].RxTypeId;
                    Objmedicines.MyMedicineId = MedicineListsaveDb[j].MyMedicineId;
                    Objmedicines.MedicineProductId = MedicineListsaveDb[j].MedicineProductId;
                    Objmedicines.MedicineName = MedicineListsaveDb[j].MedicineName;
                    Objmedicines.PowerValue = MedicineListsaveDb[j].PowerValue;
                    Objmedicines.PowerUomId = MedicineListsaveDb[j].PowerUomId;
                    Objmedicines.PowerUomName = MedicineListsaveDb[j].PowerUomName;
                    Objmedicines.Dosage = MedicineListsaveDb[j].Dosage.ToString();
                    Objmedicines.DosageuomId = MedicineListsaveDb[j].DosageuomId;
                    Objmedicines.Duration = MedicineListsaveDb[j].Duration;
                    Objmedicines.DurationUomName = MedicineListsaveDb[j].DurationUomName;
                    Objmedicines.DurationUomId = MedicineListsaveDb[j].DurationUomId;
                    Objmedicines.SelectTop = MedicineListsaveDb[j].SelectTop;
                    // LargeImagePath is always cleared; only LocalFilePath is set from the
                    // thumbnail further down.
                    Objmedicines.LargeImagePath = "";
                    try
                    {
                        // Null LanguageType, ReasonName and MedicineFrequencyName are each set to
                        // "" on both the row and the caller's model. An empty string is kept as it
                        // is.
                        if (MedicineListsaveDb[j].LanguageType == null)
                        {
                            MedicineListsaveDb[j].LanguageType = "";
                            Objmedicines.LanguageType = "";
                        }
                        else
                        {
                            Objmedicines.LanguageType = MedicineListsaveDb[j].LanguageType.ToString();
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        if (MedicineListsaveDb[j].ReasonName == null)
                        {
                            MedicineListsaveDb[j].ReasonName = "";
                            Objmedicines.ReasonName = "";
                        }
                        else
                        {
                            Objmedicines.ReasonName = MedicineListsaveDb[j].ReasonName.ToString();
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                    try
                    {
                        if (MedicineListsaveDb[j].MedicineFrequencyName == null)
                        {
                            MedicineListsaveDb[j].MedicineFrequencyName = "";
                            Objmedicines.MedicineFrequencyName = "";
                        }
                        else
                        {
                            Objmedicines.MedicineFrequencyName = MedicineListsaveDb[j].MedicineFrequencyName;
                        }
                    }
                    catch (Exception ex)
                    {
                        
                    }
                    
                    Objmedicines.MedicineFrequencyId = MedicineListsaveDb[j].MedicineFrequencyId;
                    Objmedicines.RefreshDateTime = MedicineListsaveDb[j].RefreshDateTime;
                    Objmedicines.RxTypeName = MedicineListsaveDb[j].RxTypeName;
                    Objmedicines.RxTypeSymbol = MedicineListsaveDb[j].RxTypeSymbol;
                    Objmedicines.DosageUOMname = MedicineListsaveDb[j].DosageUOMname;
                    Objmedicines.MedicineStartDate = MedicineListsaveDb[j].MedicineStartDate;
                    Objmedicines.IsSos = MedicineListsaveDb[j].IsSos;
                    Objmedicines.MyRxRegularId = MedicineListsaveDb[j].MyRxRegularId;
                    Objmedicines.ScheduleId = MedicineListsaveDb[j].ScheduleId;
                    Objmedicines.SosText = MedicineListsaveDb[j].SosText;
                    Objmedicines.StatusID = MedicineListsaveDb[j].StatusID;
                    Objmedicines.MedicineStatusname = MedicineListsaveDb[j].MedicineStatusname;
                    Objmedicines.StatusDateTime = MedicineListsaveDb[j].StatusDateTime;
                    Objmedicines.EntityTypeID = MedicineListsaveDb[j].EntityTypeID;
                    Objmedicines.IsCustom = MedicineListsaveDb[j].IsCustom;

                    Objmedicines.MedicineImageName = MedicineListsaveDb[j].MedicineImageName;
                    Objmedicines.ReasonID = MedicineListsaveDb[j].ReasonID;

                    try
                    {
                        // DateFormat is MedicineStartDate turned from dd-MM-yyyy into dd/MM/yyyy,
                        // or the raw start date when parsing fails.
                        DateTime lastupdatedate = DateTime.ParseExact(MedicineListsaveDb[j].MedicineStartDate, "dd-MM-yyyy", null);
                        var newtodaydate = lastupdatedate.ToString("dd/MM/yyyy");
                        Objmedicines.DateFormat = newtodaydate;
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message;
                        Objmedicines.DateFormat = MedicineListsaveDb[j].MedicineStartDate;
                    }

                    try
                    {
                        // A non-empty MedicinePhotoThumbnailBytes is Base64 text. It is decoded
                        // and written through PCLHsFileSystem.StoreThumbnailImagesFile_Bytes into
                        // Folder with the "FAIMedPhotos" argument, and the text of the returned
                        // value becomes LocalFilePath. Missing text, invalid Base64
                        // (Convert.FromBase64String throws FormatException) or any failure in the
                        // store call leaves LocalFilePath as "res:medicine_image".
                        if (MedicineListsaveDb[j].MedicinePhotoThumbnailBytes != null && MedicineListsaveDb[j].MedicinePhotoThumbnailBytes!="")
                        {
                            var localurl = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(Folder, Convert.FromBase64String(MedicineListsaveDb[j].MedicinePhotoThumbnailBytes), "FAIMedPhotos");
                            Objmedicines.LocalFilePath = localurl.ToString();
                        }
                        else
                        {
                            Objmedicines.LocalFilePath = string.Format("res:medicine_image");
                        }
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message;
                        Objmedicines.LocalFilePath = string.Format("res:medicine_image");
                    }

                    // Values joins three parts with " | ": the power text (held in dosageunit),
                    // the dosage text (held in poweruom) and a REG or SOS tag. Take PowerValue
                    // "500.00" with PowerUomName "mg", Dosage "1.00" with DosageUOMname "tablet",
                    // and ModeOfType "RxRegular": the result is "500 mg | 1 tablet | REG".
                    string dosageunit = "";
                    string poweruom = "";
                    string frequency = "";
                    Objmedicines.Values = "";
                    int num;
                    // A null or exactly "0.00" power gives "0" with no unit. Text containing ".00"
                    // is parsed with the invariant culture and rounded to a whole number, so
                    // "500.00" gives "500" and "10.005" gives "10". Any other text, such as
                    // "2.50", is used as it is with the unit appended, giving "2.50 mg". Text that
                    // contains ".00" but does not parse as a number throws outside any try, which
                    // ends the whole method.
                    if (MedicineListsaveDb[j].PowerValue == "0.00" || MedicineListsaveDb[j].PowerValue == null)
                    {
                        dosageunit = "0";
                    }
                    else if (MedicineListsaveDb[j].PowerValue.Contains(".00"))
                    {
                        num = (Convert.ToInt32(Math.Round(Convert.ToDouble(MedicineListsaveDb[j].PowerValue, CultureInfo.InvariantCulture))));
                        dosageunit = num.ToString() + " " + MedicineListsaveDb[j].PowerUomName;
                    }
                    else
                    {
                        dosageunit = MedicineListsaveDb[j].PowerValue + " " + MedicineListsaveDb[j].PowerUomName;
                    }
                    // Dosage follows the same three cases, working on the ToString text of Dosage
                    // and using DosageUOMname as the unit.
                    if (MedicineListsaveDb[j].Dosage.ToString() == "0.00" || MedicineListsaveDb[j].Dosage.ToString() == null)
                    {
                        poweruom = "0";
                    }
                    else if (MedicineListsaveDb[j].Dosage.ToString().Contains(".00"))
                    {
                        num = (Convert.ToInt32(Math.Round(Convert.ToDouble(MedicineListsaveDb[j].Dosage.ToString(), CultureInfo.InvariantCulture))));
                        poweruom = num.ToString() + " " + MedicineListsaveDb[j].DosageUOMname;
                    }
                    else
                    {
                        poweruom = MedicineListsaveDb[j].Dosage.ToString() + " " + MedicineListsaveDb[j].DosageUOMname;
                    }

                    // ModeOfType "RxRegular" gives "REG" and "RxSos" gives "SOS". Any other value
                    // leaves the tag empty, so the summary ends in " | ".
                    if (MedicineListsaveDb[j].ModeOfType == "RxRegular")
                    {
                        frequency = "REG";
                    }
                    else if (MedicineListsaveDb[j].ModeOfType == "RxSos")
                    {
                        frequency = "SOS";
                    }
                    Objmedicines.Values = dosageunit + " | " + poweruom + " | " + frequency;

                    // The shared display fields carry the medicine name and the dose summary.
                    // ProblemDetails is emptied and IsProbDetails is false, whereas the report and
                    // prescription rows set it true.
                    Objmedicines.DoctorName = Objmedicines.MedicineName;
                    Objmedicines.FAIDate = Objmedicines.Values;
                    Objmedicines.ProblemDetails = "";
                    Objmedicines.IsProbDetails = false;
                    #region Saving Medicines
                    try
                    {
                        // Uses the same Insert-then-Update save as the other methods, and res
                        // reflects the last item.
                        ApiConstants._gbconnection.Insert(Objmedicines);
                        res = true;
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message;
                        try
                        {
                            ApiConstants._gbconnection.Update(Objmedicines);
                            res = true;
                        }
                        catch (Exception ex1)
                        {
                            string str1 = ex1.Message;
                            res = false;
                            
                        }
                    }
                    #endregion
                }

            }
            return res;
        }

        /// <summary>
        /// Copies each medicine timing model into a pafaimedicinetimings row, adds a 12-hour clock
        /// text and saves the row with the same Insert-then-Update step. It runs synchronously,
        /// returns false for an empty list and reports the last item's outcome.
        /// </summary>
        public static async Task<bool> InsertFAIMedTimings(IList<ObjFaIMedicineTimingsList> rxtimingssaveDb)
        {
            bool res = false;
            if (rxtimingssaveDb.Count > 0)
            {
                for (int i = 0; i < rxtimingssaveDb.Count; i++)
                {
                    pafaimedicinetimings ObjTimings = new pafaimedicinetimings();
                    ObjTimings.UserId = rxtimingssaveDb[i].UserId;
                    ObjTimings.MyRxTimingsId = rxtimingssaveDb[i].MyRxTimingsId;
                    ObjTimings.RxTimingId = rxtimingssaveDb[i].RxTimingId;
                    ObjTimings.RxTimingName = rxtimingssaveDb[i].RxTimingName;
                    ObjTimings.MyMedicineId = rxtimingssaveDb[i].MyMedicineId;
                    ObjTimings.MyRxRegularId = rxtimingssaveDb[i].MyRxRegularId;
                    ObjTimings.RefreshDateTime = rxtimingssaveDb[i].RefreshDateTime;
                    ObjTimings.IsCustom = rxtimingssaveDb[i].IsCustom;
                    ObjTimings.UpdatedBy = rxtimingssaveDb[i].UpdatedBy;
                    ObjTimings.RxTime = rxtimingssaveDb[i].RxTime;
                    ObjTimings.CreatedBy = rxtimingssaveDb[i].CreatedBy;
                    ObjTimings.UpdatedBy = rxtimingssaveDb[i].UpdatedBy;
                    ObjTimings.ScheduleId = rxtimingssaveDb[i].ScheduleId;
                    try
                    {
                        if (rxtimingssaveDb[i].RxTime != "" && rxtimingssaveDb[i].RxTime != null)
                        {
                            //convert to AM/PM for timings db
                            string time = "", timecorrectedformat = "";
                            // RxTime is parsed as a TimeSpan and turned into a padded 12-hour
                            // time. Hour 0 becomes 12 AM, hour 12 stays 12 PM, and hours 13 to 23
                            // lose 12 and become PM. So "00:30" gives "12:30 AM", "09:05" gives
                            // "09:05 AM", "12:00" gives "12:00 PM" and "14:05" gives "02:05 PM".
                            // Only the Hours and Minutes parts are used, so any day or seconds
                            // part is dropped. Null, empty or unparsable RxTime leaves Timings
                            // unset.
                            TimeSpan timeformat = TimeSpan.Parse(rxtimingssaveDb[i].RxTime);
                            int hours = timeformat.Hours;
                            int mins = timeformat.Minutes;
                            string format = "AM";
                            if (hours == 0)
                                hours = 12;
                            else if (hours == 12)
                                format = "PM";
                            else if (hours > 12)
                            {
                                hours -= 12;
                                format = "PM";
                            }
                          timecorrectedformat = string.Format("{0}:{1} {2}", hours.ToString().PadLeft(2, '0'), mins.ToString().PadLeft(2, '0'), format);
                            time = time + timecorrectedformat;
                            ObjTimings.Timings = time;
                        }
                    }
                    catch (Exception ex)
                    {
                       string str = ex.Message;
                    }

                    try
                    {
                        // Null or empty TimingsName becomes "" on both the row and the caller's
                        // model.
                        if (rxtimingssaveDb[i].TimingsName == null || rxtimingssaveDb[i].TimingsName.ToString() == "")
                        {
                            ObjTimings.TimingsName = "";
                            rxtimingssaveDb[i].TimingsName = "";
                        }
                        else
                        {
                            ObjTimings.TimingsName = rxtimingssaveDb[i].TimingsName.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message;
                    }
                    try
                    {
                        // Uses the same Insert-then-Update save. A row that fails both steps
                        // leaves res false only if it is the last item.
                        ApiConstants._gbconnection.Insert(ObjTimings);
                        res = true;
                    }
                    catch (Exception ex)
                    {
                        string str = ex.Message;
                        try
                        {
                            ApiConstants._gbconnection.Update(ObjTimings);
                            res = true;
                        }
                        catch (Exception ex1)
                        {
                            string str1 = ex1.Message;
                            res = false;

                        }
                    }
                }
            }
            return res;
        }

        //FAI Report Details of FAI Id List of Models Db List
        public static List<pafaireportdetails> GetFAIReportsfromDb(int faiid)
        {
            List<pafaireportdetails> faidetailMedList = new List<pafaireportdetails>();
            // Returns every report row with the given FAIID, unsorted, or an empty list.
            return ApiConstants._gbconnection.Table<pafaireportdetails>().Where(x => x.FAIID == faiid).ToList();
        }

        //FAI Report Details based on Report Id
        public static List<pafaireportdetails> GetFAIRepDetailsfromDb(int reportid)
        {
            List<pafaireportdetails> faidetailMedList = new List<pafaireportdetails>();
            // Looks up report rows by ReportId rather than FAIID. The result is a list, so a
            // caller that needs one row must take it from the list, which is empty when nothing
            // matches.
            return ApiConstants._gbconnection.Table<pafaireportdetails>().Where(x => x.ReportId == reportid).ToList();
        }

        //FAI Prescri Details based on prescri Id
        public static List<pafaiprescridetails> GetFAIPrescDetailsfromDb(int prescid)
        {
            List<pafaiprescridetails> faidetailMedList = new List<pafaiprescridetails>();
            // Matches prescid against the MyMedicineId column, so callers must pass a MyMedicineId
            // value; an empty list means no match.
            return ApiConstants._gbconnection.Table<pafaiprescridetails>().Where(x => x.MyMedicineId == prescid).ToList();
        }

    }
}
