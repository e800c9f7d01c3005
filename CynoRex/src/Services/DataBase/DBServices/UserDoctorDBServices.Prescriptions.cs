/*
 * Copies prescription records and their attachment records, which arrive as web-API model lists,
 * into local SQLite tables through the shared connection ApiConstants._gbconnection. Each method
 * maps list items one by one onto a new table row and tries Insert first. Most methods fall back
 * to Update when Insert throws, so a repeated sync overwrites rows that already exist. The
 * attachment methods that take a folder also decode each base64 thumbnail and save it to storage
 * first, keeping the saved path on the row. All of them return false for a null or empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PCLStorage;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using SQLite;
using MvvmCross.Platform.Core;
using MvvmCross.Platform;

using CynoRex.PCLUtils;

using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        #region PRESCRIPTIONS

        /// <summary>
        /// Maps each prescription onto a mymedicineprescription row and upserts it. No await
        /// occurs, so the whole loop finishes before the task is returned. IsOk becomes true once
        /// any item is written, because both the Insert and the Update branch set it. An exception
        /// thrown by the fallback Update is not caught here, so it faults the returned task and
        /// stops the remaining items.
        /// </summary>
        public async Task<bool> InsertMyPrescriptionsbyUserIdListAsync(List<ObjMyMedicinePrescriptionList> mymedicineprescriptionlist)
        {
            bool IsOk = false;
            if (mymedicineprescriptionlist != null && mymedicineprescriptionlist.Count > 0)
            {
                for (int i = 0; i < mymedicineprescriptionlist.Count; i++)
                {
                    mymedicineprescription objintalimp = new mymedicineprescription();
                    CultureInfo Culture = new CultureInfo("en-us");

                    objintalimp.UserId = mymedicineprescriptionlist.ToList()[i].UserId;
                    objintalimp.DoctorID = mymedicineprescriptionlist.ToList()[i].DoctorID;
                    objintalimp.DateOfPrescription = mymedicineprescriptionlist.ToList()[i].DateOfPrescription;
                    // EndDate is filled from DateOfPrescription, while the separate
                    // PrescriptionEndDate column receives the source's PrescriptionEndDate.
                    objintalimp.EndDate = mymedicineprescriptionlist[i].DateOfPrescription;
                    objintalimp.HospitalName = mymedicineprescriptionlist.ToList()[i].HospitalName;
                    objintalimp.MyMedicineId = mymedicineprescriptionlist.ToList()[i].MyMedicineId;
                    // The stored name gets "Dr." prepended with no space, so a name X becomes
                    // "Dr.X". DoctorName below keeps the raw value.
                    objintalimp.DoctorFullName = "Dr." + mymedicineprescriptionlist.ToList()[i].DoctorFullName;
                    // PrescriptionID receives the same value as MyMedicineId. The attachment
                    // methods also fill prescriptionid from MyMedicineID, so attachment rows line
                    // up with these rows on that value.
                    objintalimp.PrescriptionID = mymedicineprescriptionlist[i].MyMedicineId;
                    objintalimp.RefreshDateTime = mymedicineprescriptionlist.ToList()[i].RefreshDateTime;
                    objintalimp.DoctorName = mymedicineprescriptionlist.ToList()[i].DoctorFullName;
                    objintalimp.UpdatedBy = mymedicineprescriptionlist.ToList()[i].UpdatedBy;
                    objintalimp.PrescriptionEndDate = mymedicineprescriptionlist.ToList()[i].PrescriptionEndDate;
                    objintalimp.ProblemDetails = mymedicineprescriptionlist.ToList()[i].ProblemDetails;
                    objintalimp.StatusID = mymedicineprescriptionlist.ToList()[i].StatusID;
                    objintalimp.PrescriptionStatusName = mymedicineprescriptionlist.ToList()[i].PrescriptionStatusName;
                    // The converted time is stored as text: a day-first date, then a space, then
                    // TimeSpan.ToString of the time of day. For example, 14:30 on the 5th of March
                    // gives "05-03-" plus the four-digit year, followed by " 14:30:00". A
                    // fractional second would add a seven-digit fraction after the seconds.
                    var ConvertedTime = PCLUtils.Utils.convertDateTime(mymedicineprescriptionlist.ToList()[i].StatusDatetime);
                    objintalimp.StatusDatetime = ConvertedTime.ToString("dd-MM-yyyy") + " " + ConvertedTime.TimeOfDay;
                    objintalimp.IsPharmacyResponded = mymedicineprescriptionlist.ToList()[i].IsPharmacyResponded;

                    // A null LanguageType is stored as an empty string, so this column is never
                    // null in the table.
                    if (mymedicineprescriptionlist.ToList()[i].LanguageType == null)
                        objintalimp.LanguageType = "";
                    else
                        objintalimp.LanguageType = mymedicineprescriptionlist.ToList()[i].LanguageType;

                    objintalimp.CountryID = mymedicineprescriptionlist.ToList()[i].CountryID;
                    objintalimp.Caption = mymedicineprescriptionlist.ToList()[i].Caption;
                    objintalimp.CountryCode = mymedicineprescriptionlist.ToList()[i].CountryCode;
                    objintalimp.DiscontinuedReason = mymedicineprescriptionlist.ToList()[i].DiscontinuedReason;

                    // These flags are set to fixed values on every sync. Because Update rewrites
                    // the whole row, any values stored earlier are replaced with these.
                    objintalimp.IsOrderMedVisible = false;                    
                    objintalimp.IsNewSchevisible = false;
                    objintalimp.IsFromPrescRadChec = false;
                    objintalimp.PreIsDeleted = mymedicineprescriptionlist.ToList()[i].PreIsDeleted;
                    objintalimp.PreIsUpdated = mymedicineprescriptionlist.ToList()[i].PreIsUpdated;
                    objintalimp.IsProbDetaVisible = true;

                    try
                    {
                        // A null or empty LastOrderedDate is stored as an empty string. Any other
                        // value is copied as it is, and an exception here only leaves the field
                        // unset.
                        if (mymedicineprescriptionlist.ToList()[i].LastOrderedDate == null || mymedicineprescriptionlist.ToList()[i].LastOrderedDate == "")
                        {
                            mymedicineprescriptionlist.ToList()[i].LastOrderedDate = ""; objintalimp.LastOrderedDate = "";
                        }
                        else
                        {
                            objintalimp.LastOrderedDate = mymedicineprescriptionlist.ToList()[i].LastOrderedDate.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }

                    try
                    {
                        // CountryName follows the same rule: null and empty become an empty
                        // string.
                        if (mymedicineprescriptionlist.ToList()[i].CountryName == null || mymedicineprescriptionlist.ToList()[i].CountryName == "")
                        {
                            objintalimp.CountryName = "";
                        }
                        else
                        {
                            objintalimp.CountryName = mymedicineprescriptionlist.ToList()[i].CountryName.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }


                    try
                    {
                        // The item is inserted first. If Insert throws, for example because a row
                        // with the same key already exists, the catch writes the same object with
                        // Update instead.
                        ApiConstants._gbconnection.Insert(objintalimp);
                        IsOk = true;
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                        ApiConstants._gbconnection.Update(objintalimp);
                        IsOk = true;
                    }
                }
            }
            return IsOk;
        }
        /// <summary>
        /// Copies attachment items, including the raw thumbnail string, into
        /// uploadprescriptionattachments rows. No file is written and no await occurs. There is no
        /// Update fallback, so an item whose Insert throws is skipped. IsOk is overwritten on every
        /// item, so the result reflects only the last item: true, false, true returns true.
        /// </summary>
        public async Task<bool> InsertMyPrescriptionsbyUserIdListAttachmentsAsync(List<Models.WebApiModelAsync.ObjMyPrescriptionAttachmentsListPres> mymedicineprescriptionlist)
        {
            bool IsOk = false;
            if (mymedicineprescriptionlist != null && mymedicineprescriptionlist.Count > 0)
            {
                for (int i = 0; i < mymedicineprescriptionlist.Count; i++)
                {
                    uploadprescriptionattachments objintalimp = new uploadprescriptionattachments();

                    objintalimp.prescriptionattachmentid = mymedicineprescriptionlist[i].PrescriptionAttachmentID;
                    // prescriptionid takes MyMedicineID, matching the PrescriptionID written by
                    // InsertMyPrescriptionsbyUserIdListAsync.
                    objintalimp.prescriptionid = mymedicineprescriptionlist[i].MyMedicineID;
                    objintalimp.userid = mymedicineprescriptionlist[i].UserId;
                    objintalimp.prescriptionimagename = mymedicineprescriptionlist[i].PrescriptionImagename;
                    objintalimp.prescriptionthumbnailbytes = mymedicineprescriptionlist[i].PrescriptionThumbNailBytes;
                    objintalimp.refreshdatetime = mymedicineprescriptionlist[i].RefreshDateTime;
                    objintalimp.Caption = mymedicineprescriptionlist[i].Caption;
                    objintalimp.PreIsDeleted = mymedicineprescriptionlist[i].PreIsDeleted;
                    try
                    {
                        ApiConstants._gbconnection.Insert(objintalimp);
                        IsOk = true;
                    }
                    catch (Exception ex)
                    {
                        IsOk = false;
                    }
                }
            }
            return IsOk;
        }
        /// <summary>
        /// Upserts attachment rows like InsertMyPrescriptionsbyUserIdListAttachmentsAsync but keeps
        /// the thumbnail in a file rather than in the row. Each non-null base64 thumbnail is
        /// decoded and stored under FolderPath, and its path goes into PhotolocalPath. Items are
        /// processed one after another, each awaiting its file write before its database write.
        /// IsOk again reflects only the last item.
        /// </summary>
        public async Task<bool> InsertMyPrescriptionsbyAttachmentsFileSystemAsync(List<ObjMyPrescriptionAttachmentsListPres> mymedicineprescriptionlist, IFolder FolderPath)
        {
            bool IsOk = false;
            if (mymedicineprescriptionlist != null && mymedicineprescriptionlist.Count > 0)
            {
                for (int i = 0; i < mymedicineprescriptionlist.Count; i++)
                {
                    uploadprescriptionattachments ObjMyPrescriptionPhotosDetails = new uploadprescriptionattachments();

                    ObjMyPrescriptionPhotosDetails.prescriptionattachmentid = mymedicineprescriptionlist[i].PrescriptionAttachmentID;
                    ObjMyPrescriptionPhotosDetails.prescriptionid = mymedicineprescriptionlist[i].MyMedicineID;
                    ObjMyPrescriptionPhotosDetails.userid = mymedicineprescriptionlist[i].UserId;
                    ObjMyPrescriptionPhotosDetails.prescriptionimagename = mymedicineprescriptionlist[i].PrescriptionImagename;
                    ObjMyPrescriptionPhotosDetails.refreshdatetime = mymedicineprescriptionlist[i].RefreshDateTime;
                    ObjMyPrescriptionPhotosDetails.Caption = mymedicineprescriptionlist[i].Caption;
                    // The large-photo path is cleared on every sync, so an Update also clears a
                    // path saved earlier.
                    ObjMyPrescriptionPhotosDetails.photolargelocalfilepath = "";
                    ObjMyPrescriptionPhotosDetails.PreIsDeleted = mymedicineprescriptionlist[i].PreIsDeleted;

                    try
                    {
                        // Convert.FromBase64String throws on text that is not valid base64. That
                        // exception, and any failure while storing the file, is caught below and
                        // leaves PhotolocalPath empty, so the row is still written.
                        if (mymedicineprescriptionlist[i].PrescriptionThumbNailBytes != null)
                        {
                            var PhotosLocalPath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, Convert.FromBase64String(mymedicineprescriptionlist[i].PrescriptionThumbNailBytes), "MyPrescriptionAttachments");
                            ObjMyPrescriptionPhotosDetails.PhotolocalPath = PhotosLocalPath;
                        }
                        else
                        {
                            ObjMyPrescriptionPhotosDetails.PhotolocalPath = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.ToString();
                        ObjMyPrescriptionPhotosDetails.PhotolocalPath = "";
                    }

                    // Insert is tried first and Update second. IsOk becomes false only when both
                    // fail.
                    try
                    {
                        ApiConstants._gbconnection.Insert(ObjMyPrescriptionPhotosDetails);
                        IsOk = true;
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                        try
                        {
                            ApiConstants._gbconnection.Update(ObjMyPrescriptionPhotosDetails);
                            IsOk = true;
                        }
                        catch (Exception exx)
                        {
                            string msgg = exx.Message;
                            IsOk = false;
                        }
                    }
                }
            }
            return IsOk;
        }
        /// <summary>
        /// Does the same work as InsertMyPrescriptionsbyAttachmentsFileSystemAsync for
        /// ObjMyPrescAttachmentsList items. Because it is static, it can be called without a
        /// UserDoctorDBServices instance. The differences are that prescriptionid comes from the
        /// item's PrescriptionID rather than MyMedicineID, and that Caption is not copied. An
        /// Update therefore writes the Caption default of a new object.
        /// </summary>
        public static async Task<bool> InsertPrescPhotosAsyncToDB(IList<ObjMyPrescAttachmentsList> mymedicineprescriptionlist, IFolder FolderPath)
        {
            bool IsOk = false;
            if (mymedicineprescriptionlist != null && mymedicineprescriptionlist.Count > 0)
            {
                for (int i = 0; i < mymedicineprescriptionlist.Count; i++)
                {
                    uploadprescriptionattachments ObjMyPrescriptionPhotosDetails = new uploadprescriptionattachments();

                    ObjMyPrescriptionPhotosDetails.prescriptionattachmentid = mymedicineprescriptionlist[i].PrescriptionAttachmentID;
                    ObjMyPrescriptionPhotosDetails.prescriptionid = mymedicineprescriptionlist[i].PrescriptionID;
                    ObjMyPrescriptionPhotosDetails.userid = mymedicineprescriptionlist[i].UserId;
                    ObjMyPrescriptionPhotosDetails.prescriptionimagename = mymedicineprescriptionlist[i].PrescriptionImagename;
                    ObjMyPrescriptionPhotosDetails.refreshdatetime = mymedicineprescriptionlist[i].RefreshDateTime;
                    ObjMyPrescriptionPhotosDetails.photolargelocalfilepath = "";
                    ObjMyPrescriptionPhotosDetails.PreIsDeleted = mymedicineprescriptionlist[i].PreIsDeleted;

                    try
                    {
                        // A null thumbnail yields an empty PhotolocalPath. Invalid base64 or a
                        // failed write also yields an empty path through the catch.
                        if (mymedicineprescriptionlist[i].PrescriptionThumbNailBytes != null)
                        {
                            var PhotosLocalPath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, Convert.FromBase64String(mymedicineprescriptionlist[i].PrescriptionThumbNailBytes), "MyPrescriptionAttachments");
                            ObjMyPrescriptionPhotosDetails.PhotolocalPath = PhotosLocalPath;
                        }
                        else
                        {
                            ObjMyPrescriptionPhotosDetails.PhotolocalPath = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.ToString();
                        ObjMyPrescriptionPhotosDetails.PhotolocalPath = "";
                    }

                    try
                    {
                        // Same upsert as above: IsOk is false only when both Insert and Update
                        // throw for the last item.
                        ApiConstants._gbconnection.Insert(ObjMyPrescriptionPhotosDetails);
                        IsOk = true;
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                        try
                        {
                            ApiConstants._gbconnection.Update(ObjMyPrescriptionPhotosDetails);
                            IsOk = true;
                        }
                        catch (Exception exx)
                        {
                            string msgg = exx.Message;
                            IsOk = false;
                        }
                    }
                }
            }
            return IsOk;
        }
        #endregion
    }
}
