namespace CynoRex.Services.DataBase.DBInterfaces
{
    using CynoRex.Models.WebApiModelAsync;
    using CynoRex.Services.DataBase.MasterTables;
    using CynoRex.ViewModels;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System;
    using CynoRex.Services.DataBase.Tables;

    /// <summary>
    /// Interface for designing HS Master DB Services
    /// </summary>
    public interface IJalriVikDBServices
    {
        #region Contact Type Master

        /// <summary>
        /// Deletes the contact type masters.
        /// </summary>
        /// <param name="ContacttypeMastersDetails">The Contact Type master details.</param>
        /// <returns>bool</returns>
        bool DeleteContacttypeMasters(List<contacttypemaster> ContacttypeMastersDetails);

        /// <summary>
        /// Getcontacttypelistfroms the database.
        /// </summary>
        /// <returns>The Contact type master datamodel.</returns>
        List<MasterDataModel> getContacttypelistfromDB();

        /// <summary>
        /// Inserts the contact type master.
        /// </summary>
        /// <param name="ContacttypeMastersDetailsSavetoDB">The Contact Type master list.</param>
        /// <returns>bool</returns>
        bool InsertContactTypeMasters(List<contacttypemaster> ContacttypeMastersDetailsSavetoDB);

        /// <summary>
        /// Updates the contact type masters.
        /// </summary>
        /// <param name="ContacttypeMastersDetails">The Contact Type masters.</param>
        /// <returns>bool</returns>
        bool UpdateContactTypeMasters(List<contacttypemaster> ContacttypeMastersDetails);

        #endregion

        #region Help Content Type

        /// <summary>
        /// Inserts the help content type.
        /// </summary>
        /// <param name="UserHelpContentTypeSavetoDB">The user help content type.</param>
        /// <returns>bool</returns>
        bool InsertHelpContentType(AllMastersModel UserHelpContentTypeSavetoDB);

        /// <summary>
        /// Gethelpcontentbies the screen.
        /// </summary>
        /// <param name="helpID">The help identifier.</param>
        /// <returns>The help content type master tables</returns>
        List<HelpContentMaster> GethelpcontentbyScreen(int helpID);
        #endregion

        #region Contact Preference Type

        /// <summary>
        /// Deletes the contact preference types.
        /// </summary>
        /// <param name="DeleteContactPreferenceTypeDetails">The delete contact preference type details.</param>
        /// <returns>bool</returns>
        bool DeleteContactPreferenceType(List<contactpreferencetype> DeleteContactPreferenceTypeDetails);

        /// <summary>
        /// Getcontactpreferencetypelistfroms the database.
        /// </summary>
        /// <returns>The master data model</returns>
        List<MasterDataModel> getContactPreferenceTypefromDB();

        /// <summary>
        /// Inserts the contact preference types.
        /// </summary>
        /// <param name="ContactPreferenceTypeSavetoDB">The contact preference type save to database.</param>
        /// <returns>bool</returns>
        bool InsertContactPreferenceType(List<contactpreferencetype> ContactPreferenceTypeSavetoDB);

        /// <summary>
        /// Updates the contact preference types.
        /// </summary>
        /// <param name="ContactPreferenceTypeDetails">The contact preference type details.</param>
        /// <returns>bool</returns>
        bool UpdateContactPreferenceType(List<contactpreferencetype> ContactPreferenceTypeDetails);

        #endregion

        #region Language Master

        /// <summary>
        /// Deletes the language masters.
        /// </summary>
        /// <param name="languageMastersDetails">The language masters details.</param>
        /// <returns>bool</returns>
        bool DeleteLanguageMasters(List<languagemaster> languageMastersDetails);

        /// <summary>
        /// Getlanguagelistfroms the database.
        /// </summary>
        /// <returns>The Language masters</returns>
        List<MasterDataModel> getLanguageMasterslistfromDB();

        /// <summary>
        /// Insert language masters.
        /// </summary>
        /// <param name="languageMastersDetailsSavetoDB">The language masters.</param>
        /// <returns>bool</returns>
        bool InsertLanguageMasters(AllMastersModel languageMastersDetailsSavetoDB);

        /// <summary>
        /// Updates the language masters.
        /// </summary>
        /// <param name="languageMastersDetails">The language masters details.</param>
        /// <returns>bool</returns>
        bool UpdateLanguageMasters(List<languagemaster> languageMastersDetails);

        #endregion 

        #region Title Masters

        /// <summary>
        /// Deletes the title masters.
        /// </summary>
        /// <param name="titleMastersDetails">The title masters details.</param>
        /// <returns>bool</returns>
        bool DeleteTitleMasters(List<titlemaster> titleMastersDetails);

        /// <summary>
        /// Gettitlelistfroms the database.
        /// </summary>
        /// <returns>The title masters</returns>
        List<MasterDataModel> getTitleMasterslistfromDB();

        /// <summary>
        /// Inserts the title masters.
        /// </summary>
        /// <param name="titleMastersDetailsSavetoDB">The title masters save to database.</param>
        /// <returns>bool</returns>
        bool InsertTitleMasters(List<titlemaster> titleMastersDetailsSavetoDB);

        #endregion

        #region CountryCode Masters

        /// <summary>
        /// Getcountrycodelistfroms the database.
        /// </summary>
        /// <returns>the master data model</returns>
        List<MasterDataModel> GetCountrycodeMasterslistfromDB();

        /// <summary>
        /// Inserts the country codes.
        /// </summary>
        /// <param name="CountryCodeDetailsSavetoDB">The country code details save to database.</param>
        /// <returns>bool</returns>
        bool InsertCountryCode(List<CountryCode> CountryCodeDetailsSavetoDB);

        #endregion

        #region Gender Masters

        /// <summary>
        /// Deletes the gender masters.
        /// </summary>
        /// <param name="genderMastersDetails">The gender masters details.</param>
        /// <returns>bool</returns>
        bool DeleteGenderMasters(List<gendermaster> genderMastersDetails);

        /// <summary>
        /// Getgenderlistfroms the database.
        /// </summary>
        /// <returns>The list of master data model</returns>
        List<MasterDataModel> getGenderMasterslistfromDB();

        /// <summary>
        /// Inserts the gender masters.
        /// </summary>
        /// <param name="genderMastersDetailsSavetoDB">The gender masters save to database.</param>
        /// <returns>bool</returns>
        bool InsertGenderMasters(List<gendermaster> genderMastersDetailsSavetoDB);

        #endregion

        #region UserType Masters

        /// <summary>
        /// Deletes the user type masters.
        /// </summary>
        /// <param name="usertypeMastersDetails">The user type masters details.</param>
        /// <returns>bool</returns>
        bool DeleteUserTypeMasters(List<usertypemaster> usertypeMastersDetails);

        /// <summary>
        /// Getusertypelistfroms the database.
        /// </summary>
        /// <returns>The user type master data model</returns>
        List<MasterDataModel> getUserTypeMasterslistfromDB();

        /// <summary>
        /// Inserts the user type masters.
        /// </summary>
        /// <param name="usertypeMastersDetailsSavetoDB">The user type masters save to database.</param>
        /// <returns>bool</returns>
        bool InsertUserTypeMasters(List<usertypemaster> usertypeMastersDetailsSavetoDB);

        #endregion

        #region Address Type Masters

        /// <summary>
        /// Deletes the address type masters.
        /// </summary>
        /// <param name="addresstypeMastersDetails">The address type masters details.</param>
        /// <returns>bool</returns>
        bool DeleteAddressTypeMasters(List<addresstypemaster> addresstypeMastersDetails);

        /// <summary>
        /// Getaddresstypelistfroms the database.
        /// </summary>
        /// <returns>the master data model</returns>
        List<MasterDataModel> getAddressTypeMasterslistfromDB();

        /// <summary>
        /// Inserts the address type masters.
        /// </summary>
        /// <param name="addresstypeMastersDetailsSavetoDB">The address type master save to database.</param>
        /// <returns>bool</returns>
        bool InsertAddressTypeMasters(List<addresstypemaster> addresstypeMastersDetailsSavetoDB);

        /// <summary>
        /// Getaddresstypemasterdetailsbies the identifier.
        /// </summary>
        /// <param name="addresstypemasterId">The addresstypemaster identifier.</param>
        /// <returns>the master data model</returns>
        List<MasterDataModel> GetaddresstypemasterDetailsbyId(int addresstypemasterId);

        /// <summary>
        /// Gets the address types except the profile one.
        /// </summary>
        /// <param name="addresstypemasterId">The addresstypemaster identifier.</param>
        /// <returns>the master data model</returns>
        List<MasterDataModel> Getaddresstypeexceptprofile(int addresstypemasterId);
        #endregion
        #region Specialization Masters

        /// <summary>
        /// Deletes the Specialization masters.
        /// </summary>
        /// <param name="SpecializationMastersDetails">The Specialization masters details.</param>
        /// <returns> bool </returns >
        bool DeleteSpecializationMasters(List<specializationmasters> SpecializationMastersDetails);

        /// <summary>
        /// Getspecializationlistfroms the database.
        /// </summary>
        /// <returns>The Specialization masters</returns>
        List<MasterDataModel> getSpecializationMasterslistfromDB();

        /// <summary>
        /// Inserts the Specialization masters.
        /// </summary>
        /// <param name="SpecializationMastersDetailsSavetoDB">The Specialization masters details save to DB.</param>
        /// <returns>bool</returns>
        bool InsertSpecializationMasters(List<specializationmasters> SpecializationMastersDetailsSavetoDB);

        /// <summary>
        /// Getdoctorhospitallists the masters from database.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getDoctorhospitallistMastersfromDB();
        
        /// <summary>
        /// Inserts the DoctorHospitalList masters.
        /// </summary>
        /// <param name="DoctorhospitallistmasterSavetoDB">The Doctor Hospital List masters details save to DB.</param>
        /// <returns>bool</returns>
        bool InsertdoctorhospitallistMasters(List<ObjHospitalNamesList> DoctorhospitallistmasterSavetoDB);
        #endregion

        #region UOM Masters

        /// <summary>
        /// Getguomlistmasters the list from database.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getGUOMlistMastersfromDB();

        /// <summary>
        /// Inserts the UOM masters.
        /// </summary>
        /// <param name="GetGUOMMasterSavetoDB">The save G UOM master database.</param>
        /// <returns>bool</returns>
        Task<bool> InsertGUOMlistMastersAsync(AllMastersModel GetGUOMMasterSavetoDB);

        /// <summary>
        /// Getuomlistmasters the list from database.
        /// </summary>
        /// <param name="uid">The uid.</param>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getUOMlistMastersfromDB(int uid);

        /// <summary>
        /// Inserts the UOM masters.
        /// </summary>
        /// <param name="GetUOMListMasterSavetoDB">The get UOM list master database.</param>
        /// <returns>bool</returns>
        Task<bool> InsertUOMlistMastersAsync(AllMastersModel GetUOMListMasterSavetoDB);
        #endregion

        #region Allergy Masters

        /// <summary>
        /// Getallergylistmasters the list from database.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getAllergylistMastersfromDB();

        /// <summary>
        /// Inserts the Allergy masters.
        /// </summary>
        /// <param name="GetAllergyListMasterSavetoDB">The get allergy List master database.</param>
        /// <returns>bool</returns>
        Task<bool> InsertAllergylistMastersAsync(AllMastersModel GetAllergyListMasterSavetoDB);
        #endregion

        #region Severity Masters

        /// <summary>
        /// Getseveritylistmasters the list from database.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getSeveritylistMastersfromDB();

        /// <summary>
        /// Inserts the Severity masters.
        /// </summary>
        /// <param name="GetSeverityListMasterSavetoDB">The get severity List master save database.</param>
        /// <returns>bool</returns>
        Task<bool> InsertSeveritylistMastersAsync(AllMastersModel GetSeverityListMasterSavetoDB);
        #endregion

        #region Diagonostic Masters

        /// <summary>
        /// Getdiagnosticmasters the list from database.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getDiagnosticMastersfromDB();

        /// <summary>
        /// Inserts the diagnostic masters.
        /// </summary>
        /// <param name="GetDiagnosticmasterSavetoDB">The GetDiagnostic master save database.</param>
        /// <returns>bool</returns>
        bool InsertDiagnosticMasterslist(List<diagnosticmaster> GetDiagnosticmasterSavetoDB);
        #endregion


        #region Report Master

        /// <summary>
        /// Getreporttypemasters from DB.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getReportTypeMastersfromDB();

        /// <summary>
        /// Insert Report Type Master.
        /// </summary>
        /// <param name="GetReporttypemasterSavetoDB">The ReportType masters details save to DB.</param>
        /// <returns>bool</returns>
        bool InsertReportTypeMasterslist(List<reporttypemaster> GetReporttypemasterSavetoDB);
        #endregion

        #region LabTest Master

        /// <summary>
        /// Getreporttestmasters from DB.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getReportTestMastersfromDB();

        /// <summary>
        /// Insert reporttest Master.
        /// </summary>
        /// <param name="GetReporttestmasterSavetoDB">The ReportTest masters details save to DB.</param>
        /// <returns>bool</returns>
        bool InsertReportTestMasterslist(List<reporttestmaster> GetReporttestmasterSavetoDB);

        #endregion

        #region Consumption Master

        /// <summary>
        /// Getconsumptionlistmasters from DB.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getConsumptionListMastersfromDB();

        /// <summary>
        /// Insert Consumption Master.
        /// </summary>
        /// <param name="GetConsumptionmasterSavetoDB">The consumption masters details save to DB.</param>
        /// <returns>bool</returns>
        Task<bool> InsertConsumptionMasterslistAsync(AllMastersModel GetConsumptionmasterSavetoDB);
        #endregion

        #region Medicine Master
        /// <summary>
        /// Rxtypes the information details.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel>GetRxtypeInfoDetails();
        /// <summary>
        /// Inserts the rx timings master list.
        /// </summary>
        /// <param name="RxTimingsMastersDetailsSavetoDB">The rx timings masters details savetodb.</param>
        /// <returns>bool</returns>
        Task<bool> InsertRxTimingsMasterListAsync(AllMastersModel RxTimingsMastersDetailsSavetoDB);
        #endregion

        #region GetUser Rx timings
        /// <summary>
        /// Inserts the users rx timings.
        /// </summary>
        /// <param name="UserRxTimingsDetailsSavetoDB">The user rx timings details savetodb.</param>
        /// <returns>bool</returns>
        Task<bool> InsertUserRxTimingsListAsync(GetMyMedicinesPrescriptionListModel UserRxTimingsDetailsSavetoDB);
        /// <summary>
        /// Updates the users rx timings.
        /// </summary>
        /// <param name="UserRxTimingsDetailsSavetoDB">The user rx timings details savetodb.</param>
        /// <returns>bool</returns>
        Task<bool> UpdateUserRxTimingsListAsync(GetMyMedicinesPrescriptionListModel UserRxTimingsDetailsSavetoDB);

        #endregion

        #region TypeofMedicineMaster

        /// <summary>
        /// Gets the typeofmedicine details.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> GettypeofmedicineDetails();
        /// <summary>
        /// Insertstypeofmedicinemasterlists the specified get typeofmedicine save to database.
        /// </summary>
        /// <param name="GettypeofmedicineSavetoDB">The get typeofmedicine save to database.</param>
        /// <returns>bool</returns>
        bool Inserttypeofmedicinemasterlist(List<ObjRxTypeMasterList> GettypeofmedicineSavetoDB);
        #endregion

        #region Medicine Frequency Master
        /// <summary>
        /// Gets the medicinefrequencymaster details.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> GetmedicinefrequencymasterDetails();
        /// <summary>
        /// Insertsmedicinefrequencymasterlists the specified get medicine frequency save to database.
        /// </summary>
        /// <param name="GetmedicinefrequencymasterSavetoDB">The get medicine frequency save to database.</param>
        /// <returns>bool</returns>
        bool Insertmedicinefrequencymasterlist(List<ObjMedicineFrequencyMasterList> GetmedicinefrequencymasterSavetoDB);
        #endregion

        #region Dosage UOM Master
        /// <summary>
        /// Gets the dosageuommasters details.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> GetdosageuommastersDetails();
        /// <summary>
        /// Insertsdosageuommasterslists the specified get dosageuommasters save to database.
        /// </summary>
        /// <param name="GetdosageuommastersSavetoDB">The get dosageuommasters save to database.</param>
        /// <returns>bool</returns>
        bool Insertdosageuommasterslist(List<ObjDosageUomMasterList> GetdosageuommastersSavetoDB);
        /// <summary>
        /// Getuomfrommedicines the type.
        /// </summary>
        /// <param name="typeId">The type identifier.</param>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getUOMfrommedicineType(int typeId); //For getting dosage types from Medicine Type
        /// <summary>
        /// Insertdurationuommasterslists the specified get dosageuommasters savetodb.
        /// </summary>
        /// <param name="GetdosageuommastersSavetoDB">The get dosageuommasters savetodb.</param>
        /// <returns>bool</returns>
        bool Insertdurationuommasterslist(List<ObjDurationMasterList> GetdosageuommastersSavetoDB);
        #endregion

        #region Duration UOM Master
        /// <summary>
        /// Gets the duratuionuommaster details.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> GetDuratuionUOMmasterDetails();
        #endregion

        #region Power UOM Master
        /// <summary>
        /// Insertspoweruommasterslists the specified get dosageuommasters save to database.
        /// </summary>
        /// <param name="GetdosageuommastersSavetoDB">The get dosageuommasters save to database.</param>
        /// <returns>bool</returns>
        bool InsertPoweruommasterslist(List<ObjPowerUomMaster> GetdosageuommastersSavetoDB);
        /// <summary>
        /// Gets the power uommaster details.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> GetPowerUOMmasterDetails();
        /// <summary>
        /// Gets the power uommaster details by identifier.
        /// </summary>
        /// <param name="RxTypeId">The rx type identifier.</param>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> GetPowerUOMmasterDetailsbyId(int RxTypeId);
        #endregion

        #region  PharamaGEO

        /// <summary>
        /// Inserts the user geo.
        /// </summary>
        /// <param name="objUserGeoDetailsSavetoDB">The object user geo details savetodb.</param>
        /// <returns>bool</returns>
        Task<bool> InsertUserGeoAsync(AllMastersModel objUserGeoDetailsSavetoDB);
        #endregion

        #region Medicine UOM
        /// <summary>
        /// Inserts the medicine uom.
        /// </summary>
        /// <param name="objUserGeoDetailsSavetoDB">The object user geo details savetodb.</param>
        /// <returns>bool</returns>
        Task<bool> InsertMedicineUOMAsync(AllMastersModel objUserGeoDetailsSavetoDB);
        #endregion

        #region Kilometer Master
        /// <summary>
        /// Inserts the kilometer master list.
        /// </summary>
        /// <param name="objUserGeoDetailsSavetoDB">The object user geo details savetodb.</param>
        /// <returns>bool</returns>
        Task<bool> InsertKilometerMasterListAsync(AllMastersModel objUserGeoDetailsSavetoDB);
        #endregion

        #region MASTER TABLES

        #region Title Masters FOR AsyncCall

        /// <summary>
        /// Inserts the title masters.
        /// </summary>
        /// <param name="titleMastersDetailsSavetoDB">The title masters save to database.</param>
        /// <returns>bool</returns>
        bool InsertTitleMastersAsync(AllMastersModel titleMastersDetailsSavetoDB);

        #endregion

        #region CountryCode Masters FOR AsyncCall

        /// <summary>
        /// Inserts the country code.
        /// </summary>
        /// <param name="CountryCodeDetailsSavetoDB">The country code details save to database.</param>
        /// <returns>bool</returns>
        bool InsertCountryCodeAsync(AllMastersModel CountryCodeDetailsSavetoDB);

        #endregion

        #region Contact Type Master foe AsyncCall

        /// <summary>
        /// Inserts the contact the type master.
        /// </summary>
        /// <param name="titleMastersDetailsSavetoDB">The title masters details save to database.</param>
        /// <returns>bool</returns>
        bool InsertContactTypeMastersAsync(AllMastersModel titleMastersDetailsSavetoDB);

        #endregion

        #region AddressType Masters foe AsyncCall

        /// <summary>
        /// Inserts the address type masters.
        /// </summary>
        /// <param name="addresstypeMastersDetailsSavetoDB">The address type masters details save to database.</param>
        /// <returns>bool</returns>
        bool InsertAddressTypeMastersAsync(AllMastersModel addresstypeMastersDetailsSavetoDB);

        #endregion

        #region Gender Masters for AsyncCall

        /// <summary>
        /// Inserts the gender masters.
        /// </summary>
        /// <param name="genderMastersDetailsSavetoDB">The gender masters save to database.</param>
        /// <returns>bool</returns>
        bool InsertGenderMastersAsync(AllMastersModel genderMastersDetailsSavetoDB);

        #endregion

        #region Specialization Masters for AsyncCall

        /// <summary>
        /// Inserts the specialization masters for asynchronous.
        /// </summary>
        /// <param name="SpecializationMastersDetailsSavetoDB">The specialization masters details save to database.</param>
        /// <returns>bool</returns>
        bool InsertSpecializationMastersforAsync(AllMastersModel SpecializationMastersDetailsSavetoDB);

        #endregion
         
        #region Report Master for AsyncCall

        /// <summary>
        /// Inserts the reporttestmasterlist list  in async.
        /// </summary>
        /// <param name="GetAllMasterSavetoDB">The get all master save to database.</param>
        /// <returns>bool</returns>
        bool InsertReportTestMasterslistAsync(AllMastersModel GetAllMasterSavetoDB);
        #endregion

        #region Diagonostic Masters for AsyncCall

        /// <summary>
        /// Inserts the diagnosticmasterlist  in async.
        /// </summary>
        /// <param name="GetDiagnosticmasterSavetoDB">The GetDiagnostic master save to database.</param>
        /// <returns>bool</returns>
        bool InsertDiagnosticMasterslistAsync(AllMastersModel GetDiagnosticmasterSavetoDB);

        #endregion

        #region Contact PreferenceType Masters foe AsyncCall

        /// <summary>
        /// Inserts the contact preference types for async.
        /// </summary>
        /// <param name="ContactpreferencetypeDetailsSavetoDB">The contact preference type details save to database.</param>
        /// <returns> bool </returns >
        bool InsertContactPreferenceTypeforAsync(AllMastersModel ContactpreferencetypeDetailsSavetoDB);

        #endregion

        #region UserType Masters foe AsyncCall

        /// <summary>
        /// Inserts the user type masters in async.
        /// </summary>
        /// <param name="UsertypeMastersDetailsSavetoDB">The user type masters save to database.</param>
        /// <returns>bool</returns>
        bool InsertUserTypeMastersforAsync(AllMastersModel UsertypeMastersDetailsSavetoDB);

        #endregion       

        #region Reason Masters for AsyncCall

        /// <summary>
        /// Gets the reason masters from the database.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> getReasonMasterslistfromDB();

        /// <summary>
        /// Inserts the reason masters async.
        /// </summary>
        /// <param name="objReasonDetailsSavetoDB">The object reason details savetodb.</param>
        /// <returns>bool</returns>
        Task<bool> InsertReasonMastersAsync(AllMastersModel objReasonDetailsSavetoDB);
        #endregion    

        #region Feedback Master
        /// <summary>
        /// Inserts the feedback master list.
        /// </summary>
        /// <param name="KilometerMastersDetailsSavetoDB">The kilometer masters details savetodb.</param>
        /// <returns>bool</returns>
        Task<bool> InsertFeedbackMasterListAsync(AllMastersModel KilometerMastersDetailsSavetoDB);
        #endregion
        #region Feedback Master

        /// <summary>
        /// Inserts the doctor feedback master list.
        /// </summary>
        /// <param name="KilometerMastersDetailsSavetoDB">The kilometer masters details savetodb.</param>
        /// <returns>bool</returns>
        Task<bool> InsertDoctorFeedbackMasterListAsync(AllMastersModel KilometerMastersDetailsSavetoDB);
        #endregion

        #region Comments Master
        /// <summary>
        /// Inserts the health comments.
        /// </summary>
        /// <param name="UsercommentsSavetoDB">The usercomments savetodb.</param>
        /// <returns>bool</returns>
        Task<bool> InsertHealthComments(AllMastersModel UsercommentsSavetoDB);
        /// <summary>
        /// Gets the comment masters.
        /// </summary>
        /// <returns>MasterDataModel</returns>
        List<MasterDataModel> GetCommentMasters();
        #endregion
        #endregion
    }
}
