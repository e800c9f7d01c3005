/*
 * Declares the local store for pharmacy data: pharmacy details and offers, pharmacy responses to a
 * medicine request, the digitized and OTC medicines and promos in a response, awaited requests,
 * comparison data, favourites and request history. Every member is async. Inserts take a whole API
 * model (PharmacyModel, PharmacyResponsesDetailsModel, FavouritesModel or PharmacyMedicineReqHis)
 * and return Task<bool>; some also take a PCLStorage IFolder. Reads return lists of table rows,
 * either all of them or filtered by an int id, except two that return a single string.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBInterfaces
{
    public interface IPharmacyDBServices
    {
        Task<bool> InsertMyPharmacyListFromDB(PharmacyModel PharmacyList);
        Task<List<pharmacydetails>> GetPharmacydetailsListFromDB();
        Task<List<pharmacydetails>> GetPharmacydetailsListFromDBbyID(int i);
        Task<List<pharmacyofferdetails>> GetPharmacyOffersdetailsListFromDBbyID(int i);
        Task<List<pharmacyofferdetails>> GetPharmacyOffersdetailsListFromDB();
        Task<List<pharmacyofferdetails>> GetPharmacyOffersdetailsViewFromDBbyID(int i);
        Task<bool> InsertRespondedPharmaciesListAsync(PharmacyResponsesDetailsModel myrespondedpharmacieslist, IFolder FolderPath);
        /// <summary>
        /// Keyed by PharmacyRespondID; the reads that follow for order details, digitized
        /// medicines, OTC medicines and promos take a RespondID instead.
        /// </summary>
        Task<List<respondedpharmacieslist>> getRespondedPharmaciesFromDB(int PharmacyRespondID);
        Task<bool> InsertOrderRespondedPharmacieswithPrescriptionDetailsListAsync(PharmacyResponsesDetailsModel myOrderrespondedpharmacieslist, IFolder FolderPath);
        Task<List<orderrespondeddetails>> getOrderRespondedDetailsFromDB(int RespondID);
        Task<List<digitizedmedicinesfromresponse>> getDigitizedMedicinesFromDB(int RespondID);
        Task<List<OTCmedicinesfromresponse>> getOTCMedicineResponseFromDB(int RespondID);
        Task<List<orderresponsepromoslist>> getOrderResponsePromosFromDB(int RespondID);
        /// <summary>
        /// Takes the same PharmacyResponsesDetailsModel type as the responded, order-responded,
        /// awaited and compare inserts, so one model instance can be passed to each of them. Unlike
        /// those four, this one takes no folder.
        /// </summary>
        Task<bool> InsertPrescriptionsForPharmacyQuotes(PharmacyResponsesDetailsModel PrescriptionsList);
        Task<List<prescriptionsforpharmacyquotes>> getPrescriptionsForPharmacyQuotesFromDB();
        Task<bool> InsertAwaitedMedRequestListAsync(PharmacyResponsesDetailsModel myAwaitedMedRequestpharmaciesList, IFolder FolderPath);
        Task<List<awaitedpharmacydetailslist>> getawaitingPharmaciesFromDB(int RequestID);
        /// <summary>
        /// Returns one string for a request rather than a list of rows, as GetDeliverytoFromDB
        /// does.
        /// </summary>
        Task<string> GetSInstructionsFromDB(int RequestID);
        Task<string> GetDeliverytoFromDB(int RequestID);
        Task<bool> InsertPharmacyDetailsforCompare(PharmacyResponsesDetailsModel ComparePharmacyList, IFolder FolderPath);
        Task<bool> InsertMyFavouritesListFromDB(FavouritesModel myFavouritesModellist);
        Task<List<myfavourites>> getMyfavouritesDetailsFromDB();
        Task<bool> InsertPharmacyListrespondedFromDB(PharmacyModel mypharmacydetailslist, IFolder Folder);
        Task<List<Pharmacydetailsresponded>> GetPharmacydetailsrespondedFromDBbyID(int i);
        Task<List<comparepharmacydetails>> GetcomparepharmacydetailsFromDBbyID(int i);
        Task<List<comparepharmacydetails>> GetcomparepharmacydetailsFromDB();
        Task<List<comparerespondedpharmacyofferdetails>> GetcompareofferdetailsFromDBbyID(int i);
        Task<bool> InsertMyPharmReqHisListFromDB(PharmacyMedicineReqHis mypharmacydetailslist);
        /// <summary>
        /// This read and the orders, archive, order-id and request-history reads are all
        /// parameterless and all return localpharmmedreqhistory rows. getMypharmmedreqhistoryByID
        /// filters the same row type by an int.
        /// </summary>
        Task<List<localpharmmedreqhistory>> getMypharmmedreqhistoryFromDB();
        Task<List<pharmacyofferdetails>> GetpharmacyofferdetailsFromDBbyID(int i);
        Task<bool> InsertrespondedPharmacyOffersListFromDB(PharmacyModel mypharmacyofferslist, IFolder Folder);
        Task<List<localpharmmedreqhistory>> getMypharmmedreqhistoryByID(int i);
        Task<List<Pharmacydetailsresponded>> getRequestedPharmaFromDB(int PharmacyID);
        Task<List<localpharmmedreqhistory>> getMypharmmedOrdershistoryFromDB();
        Task<List<localpharmmedreqhistory>> getMypharmmedArchievehistoryFromDB();
        Task<List<localpharmmedreqhistory>> getMyOrderidFromDB();
        Task<List<localpharmmedreqhistory>> getMyreqhistoryFromDB();
        /// <summary>
        /// Same parameter and return type as getRespondedPharmaciesFromDB; only the name's casing
        /// differs.
        /// </summary>
        Task<List<respondedpharmacieslist>> getrespondedpharmacieslistfromdb(int PharmacyRespondID);
        Task<List<orderresponsepromoslist>> Getorderresponsepromoslistfromdb(int RespondID);
        /// <summary>
        /// Keyed by PharmacyID and returns the same row type as getRequestedPharmaFromDB and
        /// GetPharmacydetailsrespondedFromDBbyID.
        /// </summary>
        Task<List<Pharmacydetailsresponded>> GetPharmacystorefrombdate(int PharmacyID);
    }
}
