namespace CynoRex.Services.DataBase.DBInterfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using CynoRex.Models;
    using CynoRex.Models.WebApiModelAsync;
    using CynoRex.Services.DataBase.Tables;
    using CynoRex.ViewModels;
    using PCLStorage;

    /// <summary>
    /// i user doctor db services.
    /// </summary>
    public interface IUserDoctorDBServices
    {
        /// <summary>
        /// Gets the my rx timings fromDB med.
        /// </summary>
        /// <returns>The my rx timings from med DB.</returns>
        /// <param name="MyRxRegularId">My rx regular identifier.</param>
        List<addmedicinescheduleRxTimings> getMyRxTimingsfromMedDB(int MyRxRegularId);

        /// <summary>
        /// Looks up schedule rows by the same kind of key that getMyRxTimingsfromMedDB takes, yet
        /// this name ends in MedId, so a caller should check which identifier the implementation
        /// really filters on before passing one in.
        /// </summary>
        List<addmedicineschedule> getMyaddmedicineschedulefromDBbyMedId(int MyRxRegularId);

        /// <summary>
        /// Synchronous read of the prescriptions stored for one medicine. getMyPrescriptionBypresId
        /// is the async read keyed by prescription instead.
        /// </summary>
        List<mymedicineprescription> getmymedicineprescription(int MyMedicineId);

        /// <summary>
        /// Async form of a schedule read keyed by medicine. It returns addmedicineschedule rows,
        /// unlike getmyrxregularrxsoswithMId, which returns myrxregularrxsos rows and takes no key.
        /// </summary>
        Task<List<addmedicineschedule>> getmyrxregularrxsoswithMIdasync(int MyMedicineId);

        /// <summary>
        /// Gets the medicineprescription active listfrom db async.
        /// </summary>
        /// <returns>The medicineprescription active listfrom db async.</returns>
        Task<List<mymedicineprescription>> getMymedicineprescriptionActiveListfromDBasync();

        /// <summary>
        /// Gets the medicineprescription archieve listfrom db async.
        /// </summary>
        /// <returns>The medicineprescription archieve listfrom db async.</returns>
        Task<List<mymedicineprescription>> getMymedicineprescriptionArchieveListfromDBasync();

        /// <summary>
        /// Getuserdoctorlistfroms db.
        /// </summary>
        /// <returns>List of userdoctorlist.</returns>
        Task<List<userdoctorlist>> getuserdoctorlistfromDB();

        /// <summary>
        /// Returns MasterDataModel rather than userdoctorlist rows, so the reports screens get the
        /// doctor list already shaped as master data. Callers that need the full doctor row should
        /// use getuserdoctorlistfromDB instead.
        /// </summary>
        List<MasterDataModel> getuserdoctorlistfromDBforReports();

        /// <summary>
        /// Inserts the user doctor details.
        /// </summary>
        /// <returns><c>true</c>, if user doctor details were inserted, <c>false</c> otherwise.</returns>
        /// <param name="userdoctorlist">Userdoctorlist.</param>
        bool InsertUserDoctorDetails(List<userdoctorlist> userdoctorlist);

        /// <summary>
        /// Insert User DoctorDetailsfor async.
        /// </summary>
        /// <returns>The user doctor details fora.</returns>
        /// <param name="userdoctorlist">Userdoctorlist.</param>
        Task<bool> InsertUserDoctorDetailsforAsync(IList<ObjDoctorProfileList> userdoctorlist, IFolder FolderPath);

        /// <summary>
        /// Delete the specified userdoctorlist.
        /// </summary>
        /// <returns>The delete.</returns>
        /// <param name="userdoctorlist">Userdoctorlist.</param>
        bool Delete(List<userdoctorlist> userdoctorlist);

        /// <summary>
        /// Update the specified userdoctorlist.
        /// </summary>
        /// <returns>The update.</returns>
        /// <param name="userdoctorlist">Userdoctorlist.</param>
        bool Update(List<userdoctorlist> userdoctorlist);

        /// <summary>
        /// Takes the web model list ObjMyMedicinePrescriptionList directly, so callers pass API
        /// results straight in without first mapping them to table rows.
        /// </summary>
        Task<bool> InsertMyPrescriptionsbyUserIdListAsync(List<ObjMyMedicinePrescriptionList> mymedicineprescriptionlist);

        /// <summary>
        /// Stores prescription attachment records taken from the web model. Unlike
        /// InsertMyPrescriptionsbyAttachmentsFileSystemAsync, it is given no folder, so it only
        /// records rows and writes no files.
        /// </summary>
        Task<bool> InsertMyPrescriptionsbyUserIdListAttachmentsAsync(List<ObjMyPrescriptionAttachmentsListPres> mymedicineprescriptionlist);

        /// <summary>
        /// Saves a combined Rx and SOS response for a medicine. The folder argument gives the
        /// implementation a place to write related files alongside the rows.
        /// </summary>
        Task<bool> InsertmymedicinewithprescriptionfromDBAync(RxandSosPrescforMed mymedicineprescriptionlist, IFolder folder);

        /// <summary>
        /// Same input as InsertMyPrescriptionsbyUserIdListAttachmentsAsync plus a target folder.
        /// Callers wanting the files on disk as well as the rows must call this overload.
        /// </summary>
        Task<bool> InsertMyPrescriptionsbyAttachmentsFileSystemAsync(List<ObjMyPrescriptionAttachmentsListPres> mymedicineprescriptionlist, IFolder FolderPath);

        /// <summary>
        /// Select this instance.
        /// </summary>
        /// <returns>The select.</returns>
        List<userdoctorlist> Select();
        /// <summary>
        /// Reads every stored schedule row with no filter. Use the ById or byMedId forms to narrow
        /// it to one prescription entry.
        /// </summary>
        List<addmedicineschedule> getMyaddmedicineschedulefromDB();

        /// <summary>
        /// Filters schedules by a regular-Rx identifier, the same key type taken by
        /// getMyRxTimingsfromDB.
        /// </summary>
        List<addmedicineschedule> getMyaddmedicineschedulefromDBbyId(int MyRxRegularId);

        /// <summary>
        /// Timings read keyed by regular-Rx identifier. Three members share this signature (this
        /// one, getMyRxTimingsfromMedDB and getMyMedRxTimings), so picking the right one depends on
        /// the implementation.
        /// </summary>
        List<addmedicinescheduleRxTimings> getMyRxTimingsfromDB(int MyRxRegularId);

        /// <summary>
        /// Writes schedule rows that the name marks as temporary. It takes table rows, not web
        /// models, and the parameter name is reused from the doctor inserts.
        /// </summary>
        bool InsertTempAddMedicine(List<addmedicineschedule> userdoctorlist);

        /// <summary>
        /// Gets the medicineprescription active listfrom db.
        /// </summary>
        /// <returns>The medicineprescription active listfrom db.</returns>
        List<mymedicineprescription> getMymedicineprescriptionActiveListfromDB();

        /// <summary>
        /// Gets the medicineprescription archieve listfrom db.
        /// </summary>
        /// <returns>The medicineprescription archieve listfrom db.</returns>
        List<mymedicineprescription> getMymedicineprescriptionArchieveListfromDB();

        /// <summary>
        /// Gets the myprescriptionbyschedulemed.
        /// </summary>
        /// <returns>The myprescriptionbyschedulemed.</returns>
        List<presbyschmed> getmyprescriptionbyschedulemed(int UploadPrescriptionId);
        /// <summary>
        /// Getmyrxregularrxsoswithm identifier.
        /// </summary>
        /// <returns>The myrxregularrxsoswithm identifier.</returns>
        List<myrxregularrxsos> getmyrxregularrxsoswithMId();
        /// <summary>
        /// Inserts the upload prescription list.
        /// </summary>
        /// <returns><c>true</c>, if upload prescription list was exist in DB, <c>false</c> otherwise.</returns>
        /// <param name="UserPrescriptionlist">User prescriptionlist.</param>
        bool InsertUploadPrescriptions(List<uploadprescription> UserPrescriptionlist);

        /// <summary>
        /// Gets the upload prescriptionslist from db.
        /// </summary>
        /// <returns>The upload prescriptionslist from db.</returns>
        List<uploadprescription> getUploadPrescriptionslistfromDB();
        /// <summary>
        /// Gets the upload prescriptionslist fromD b byid.
        /// </summary>
        /// <returns>The upload prescriptionslist fromD b byid.</returns>
        List<uploadprescription> getUploadPrescriptionslistfromDBbyId(int id);

        /// <summary>
        /// Gets the upload presc list from database by prescription identifier.
        /// </summary>
        /// <returns>The upload presc list from database by prescription identifier.</returns>
        /// <param name="PrescritionID">Prescription identifier.</param>
        List<uploadprescription> getUploadPrescriptionslistfromDBByPrecriptionID(int PrescritionID);
  
        /// <summary>
        /// Getuser UP rescription attachment wit dd.
        /// </summary>
        /// <returns>The user UP rescription attachment wit dd.</returns>
        /// <param name="PrescriptionId">Prescription identifier.</param>
        List<uploadprescriptionattachments> getuserUPrescriptionAttachmentwithDId(int PrescriptionId);
        /// <summary>
        /// Inserts the UP rescription attachment.
        /// </summary>
        /// <returns><c>true</c>, if UP rescription attachment was inserted, <c>false</c> otherwise.</returns>
        /// <param name="PrescriptionAttachmentslist">Prescription attachmentslist.</param>
        bool InsertUPrescriptionAttachment(List<uploadprescriptionattachments> PrescriptionAttachmentslist);
        /// <summary>
        /// Inserts the my reports.
        /// </summary>
        /// <returns><c>true</c>, if my reports was inserted, <c>false</c> otherwise.</returns>
        /// <param name="userdoctorlist">Userdoctorlist.</param>
        Task<bool> InsertMyReportsAsync(MyReportsAsync userdoctorlist);
        /// <summary>
        /// Inserts the my report photos async.
        /// </summary>
        /// <returns><c>true</c>, if my report photos async was inserted, <c>false</c> otherwise.</returns>
        /// <param name="MyReportPhotoslist">My report photoslist.</param>
        bool InsertMyReportPhotosAsync(MyReportsAsync MyReportPhotoslist);
        /// <summary>
        /// Gets the reports list DB byI.
        /// </summary>
        /// <returns>The reports list DB byI.</returns>
        Task<List<myreports>> GetReportsListDBByID();
        /// <summary>
        /// Companion to GetReportsListDBByID that returns past reports. Both take no argument, so
        /// the selection rule lives entirely in the implementation.
        /// </summary>
        Task<List<myreports>> GetPastReportsListDBByID();
        /// <summary>
        /// Inserts the my reports details async.
        /// </summary>
        /// <returns><c>true</c>, if my reports details async was inserted, <c>false</c> otherwise.</returns>
        /// <param name="userdoctorlist">Userdoctorlist.</param>
        Task<bool> InsertMyReportsDetailsAsync(MyReportsAsync userdoctorlist);
        /// <summary>
        /// Inserts the my report photos async folder.
        /// </summary>
        /// <returns>The my report photos async folder.</returns>
        /// <param name="MyReportPhotoslist">My report photoslist.</param>
        /// <param name="FolderPath">Folder path.</param>
        Task<bool> InsertMyReportPhotosAsyncfolder(MyReportsAsync MyReportPhotoslist, IFolder FolderPath);
        /// <summary>
        /// Gets the reportslistfrom db.
        /// </summary>
        /// <returns>The reportslistfrom db.</returns>
        Task<List<myreports>> getMyReportslistfromDB();
        /// <summary>
        /// Gets the reportslistfrom D bby date.
        /// </summary>
        /// <returns>The reportslistfrom D bby date.</returns>
        Task<List<myreports>> getMyReportslistfromDBByDate();
        /// <summary>
        /// Inserts the my reports.
        /// </summary>
        /// <returns><c>true</c>, if my reports was inserted, <c>false</c> otherwise.</returns>
        /// <param name="userdoctorlist">Userdoctorlist.</param>
        bool InsertMyReports(List<myreports> userdoctorlist);

        /// <summary>
        /// Medicineprescription the response list from db async.
        /// </summary>
        /// <returns>The response list from db async.</returns>
        Task<List<mymedicineprescription>> getMyPharmacyRespondedListfromDBasync();

        /// <summary>
        /// Prescriptions the attachment identifier.
        /// </summary>
        /// <returns>The attachment identifier.</returns>
        /// <param name="prescriptionid">Prescriptionid.</param>
        Task<List<uploadprescriptionattachments>> PrescriptionAttachmentId(int prescriptionid);

        /// <summary>
        /// Gets my RXTimings DB.
        /// </summary>
        /// <returns>The my RXTimings DB.</returns>
        /// <param name="MyRxRegularId">My rx regular identifier.</param>
        List<addmedicinescheduleRxTimings> getMyMedRxTimings(int MyRxRegularId);

        /// <summary>
        /// Async prescription read keyed by prescription id, returning a list even though one id is
        /// expected to match. Callers should handle an empty list.
        /// </summary>
        Task<List<mymedicineprescription>> getMyPrescriptionBypresId(int PrescriptionID);

}
}
