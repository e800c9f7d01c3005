/*
 * Declares the local store for medicine-delivery data: orders, medicine responses including OTC
 * ones, offers, invoices, delivery persons, feedback, promos and undelivered records. Every insert
 * is async and returns Task<bool>. An insert takes either a whole API model or a list of API
 * objects, and most also take a PCLStorage IFolder. Reads are async as well and return lists of
 * table rows, either all of them or filtered by an int id.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface IMedicineDeliveryDBServices
    {
        Task<bool> InsertMedicineDeliveryDetailsAsync(MedicineDeliveryModel objMedicineDeliveryModelList, IFolder folderpath);
        Task<List<mrpharmadeliverymedresp>> GetPharmadeliverymedrespFromDB(int id);
        Task<List<mrpharmadeliverymedresp>> GetPharmadeliverymedrespOTCFromDB(int id);
        Task<List<mrmedicinedeliveryorderdetails>> GetPharmacydeliveryorderFromDB();
        Task<List<mrmedicinedeliveryorderdetails>> GetPharmacydeliveryorderFromDBbyID(int id);
        Task<List<mrmedicineresponsesofferslist>> GetPharmacyoffersListFromDB();
        Task<List<mrmedicineresponsesofferslist>> GetPharmacyoffersListFromDBbyID(int id);
        Task<bool> InsertInvoiceAttachmentsFileSystemAsync(List<ObjPharmacyInvoiceList> mymedicineprescriptionlist, IFolder FolderPath);
        Task<List<mrFeedbackList>> GetFeedBackListorderFromDB();
        /// <summary>
        /// One of two inserts with no folder argument; InsertSDMedicinesListDB is the other.
        /// </summary>
        Task<bool> InsertMedicinefeedBackDetailsAsync(MedicinefeedBackModel objMedicineDeliveryModelList);
        /// <summary>
        /// Closed, delivered and undelivered orders each have their own parameterless read, and all
        /// return the same order-details row type as GetPharmacydeliveryorderFromDB.
        /// </summary>
        Task<List<mrmedicinedeliveryorderdetails>> GetPharmacyClosedFromDB();
        Task<List<mrmedicinedeliveryorderdetails>> GetPharmacyDeliveredFromDB();
        Task<bool> InsertSDPromoListDB(IList<ObjOrderPromoOfferList> ObjPromoListtoDB, IFolder Folder);
        Task<bool> InsertSDMedicinesListDB(IList<ObjPharmaDeliveryMedOrderList> ObjMedListSavetoDB);
        Task<bool> InsertSDInvoiceListAsync(IList<ObjPharmacyInvoiceList> ObjSDInvoiceListSavetoDB, IFolder folderpath);
        Task<List<mrinvoicedetails>> GetInvoiceListFromDBbyID(int id);
        Task<List<mrmedicinedeliveryorderdetails>> GetPharmacyUndeliveredordersFromDB();
        Task<List<delpersonlist>> GetDelBoyListFromDBbyID(int id);
        Task<bool> InsertDelBoyListAsync(IList<ObjDelPersonList> ObjDelBoySavetoDB, IFolder folderpath);
        Task<bool> InsertMedicineOrdersListAsync(MedicineOrderHistoryListModel medicineRequestDetailsList, IFolder FolderPath);
        /// <summary>
        /// Takes the same MedicineDeliveryModel type as InsertMedicineDeliveryDetailsAsync and
        /// InsertUnDeliveryDetailsAsync, so one model instance can be passed to all three.
        /// </summary>
        Task<bool> InsertPresImagesDeliveryDetailsAsync(MedicineDeliveryModel objPresImageModelList, IFolder folderpath);
        Task<bool> InsertUnDeliveryDetailsAsync(MedicineDeliveryModel objPresImageModelList, IFolder folderpath);
        Task<List<UndeliveredList>> GetUnDeliveryDeliveryFromDb(int id);
    }
}
