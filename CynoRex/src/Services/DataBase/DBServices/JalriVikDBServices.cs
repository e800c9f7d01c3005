/*
 * Keeps the app's reference lists in local SQLite tables and turns them into pick lists for the
 * screens. Insert methods take entries from a server model (AllMastersModel or
 * GetMyMedicinesPrescriptionListModel) or from a list of table rows, copy chosen fields into a new
 * table object per entry, and insert it. Read methods query one table and map each row to a
 * MasterDataModel id and title, most of them with an id 0 "Select" entry first. Static and
 * instance methods alike work only through ApiConstants._gbconnection, which must be open before
 * any call; the class itself holds no state. Some reads depend on link ids written by the inserts,
 * such as units filtered by group or by medicine type. GetRxtypeInfoDetails_V1 also deletes master
 * timing rows that user timings point to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using SQLite;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.ViewModels;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Models.WebApiModelAsync;

namespace CynoRex.Services.DataBase.DBServices
{
    /// <summary>
    /// Reads and writes the locally stored reference lists through the shared connection in
    /// ApiConstants._gbconnection. Every insert method adds rows one at a time, with no transaction
    /// around them. Rows saved before a failing row stay in the table.
    /// </summary>
    public class JalriVikDBServices : IJalriVikDBServices
    {

        /// <summary>
        /// Nothing is set up here because every method reaches the database through the static
        /// ApiConstants._gbconnection. Any two instances therefore read and write the same tables,
        /// and creating one has no side effects.
        /// </summary>
        public JalriVikDBServices()
        {
        }

		#region Language Table CRUD Operation
		/// <summary>
		/// Deletes each given row through SQLite-net, which finds the row by the table's primary
		/// key. The result is true for any non-null list, an empty one included, because the count
		/// each Delete returns is never checked.
		/// </summary>
		public bool DeleteLanguageMasters(List<languagemaster> languageMastersDetails)
		{
			bool success = false;
			// A null list is the only input that returns false, and in that case nothing is
			// touched.
			if (languageMastersDetails != null)
			{
				// No try block surrounds Delete. If one row throws, the exception reaches the
				// caller: rows earlier in the list are already gone and later rows stay in the
				// table.
				foreach (var item in languageMastersDetails) ApiConstants._gbconnection.Delete(item);
				success = true;
			}
			return success;

		}

        /// <summary>
        /// Contact type rows follow the same contract as DeleteLanguageMasters. A non-null list
        /// returns true even when it matches nothing, and null returns false.
        /// </summary>
        public bool DeleteContacttypeMasters(List<contacttypemaster> languageMastersDetails)
        {
            bool success = false;
            if (languageMastersDetails != null)
            {
                // Only each object's primary key value matters for which row is removed. Its other
                // fields do not have to match what is stored.
                foreach (var item in languageMastersDetails) ApiConstants._gbconnection.Delete(item);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Builds a contact type pick list. Entry 0 is always a "Select Contact Type" placeholder
        /// with id 0, followed by the stored rows in table order.
        /// </summary>
        public List<MasterDataModel> getContacttypelistfromDB()
        {
            // The result is built in two steps: the placeholder first, then one model per stored
            // row. Stored row k therefore lands at index k + 1.
            List<MasterDataModel> getTitleMasterslistfromDB = new List<MasterDataModel>();
            List<contacttypemaster> titleMastersListFromDB = new List<contacttypemaster>();
            // Table<T>().ToList() reads the whole table in one query with no ORDER BY, so entries
            // come in the order SQLite returns them. The empty list created just above is thrown
            // away at this point.
            titleMastersListFromDB = ApiConstants._gbconnection.Table<contacttypemaster>().ToList();
            MasterDataModel selectTitle = new MasterDataModel();
            selectTitle.id = 0;
            selectTitle.title = "Select Contact Type";
            // The placeholder is added before the loop so it stays at index 0 however many rows
            // the table holds. An empty table gives a one-entry list.
            getTitleMasterslistfromDB.Add(selectTitle);
            for (int k = 0; k < titleMastersListFromDB.Count; k++)
            {
                // A new model is needed for each row because the list stores references. Reusing
                // selectTitle would make every entry show the last row's values.
                selectTitle = new MasterDataModel();
                // The id comes from conatcttypeid and the text from conatcttypname, the column
                // names as spelled on contacttypemaster.
                selectTitle.id = titleMastersListFromDB[k].conatcttypeid;
                selectTitle.title = titleMastersListFromDB[k].conatcttypname;
                getTitleMasterslistfromDB.Add(selectTitle);
            }
            return getTitleMasterslistfromDB;
        }

        /// <summary>
        /// Builds a language pick list. Entry 0 is always a "Select Language" placeholder with id
        /// 0, so a stored language should not use id 0.
        /// </summary>
        public List<MasterDataModel> getLanguageMasterslistfromDB()
        {
            List<MasterDataModel> getTitleMasterslistfro = new List<MasterDataModel>();
            List<languagemaster> titleMastersListFromD = new List<languagemaster>();
            // If the table is empty, the loop below adds nothing and the caller still gets the
            // placeholder alone, never an empty list.
            titleMastersListFromD = ApiConstants._gbconnection.Table<languagemaster>().ToList();
            MasterDataModel selectTitle = new MasterDataModel();
            selectTitle.id = 0;
            selectTitle.title = "Select Language";
            // Adding the placeholder first means the selected index in a bound picker is one more
            // than the row's position in titleMastersListFromD.
            getTitleMasterslistfro.Add(selectTitle);
            for (int j = 0; j < titleMastersListFromD.Count; j++)
            {
                selectTitle = new MasterDataModel();
                // languageid becomes the entry id, so it should be unique across rows. Two
                // languages with the same id could not be told apart by the id a caller reads
                // back.
                selectTitle.id = titleMastersListFromD[j].languageid;
                selectTitle.title = titleMastersListFromD[j].languagename;

                getTitleMasterslistfro.Add(selectTitle);
            }
            return getTitleMasterslistfro;
        }

        /// <summary>
        /// Copies the server's language list into local rows. The result reflects only the last row
        /// attempted: a failure before a later success still returns true, and a late failure
        /// returns false after earlier rows are already stored. A null or empty list returns false
        /// and writes nothing.
        /// </summary>
        public bool InsertLanguageMasters(AllMastersModel languageMastersDetailsSavetoDB)
		{
			bool savedorNot = false;
			// The model itself must not be null, because only its objLanguageTypeList is checked
			// for null or emptiness before the loop.
			if (languageMastersDetailsSavetoDB.objLanguageTypeList != null && languageMastersDetailsSavetoDB.objLanguageTypeList.Count > 0)
			{
				for (int i = 0; i < languageMastersDetailsSavetoDB.objLanguageTypeList.Count; i++)
				{
					// A new languagemaster is built for each server entry, so only LanguageID and
					// LanguageTypeName reach the table. Any other field of the row keeps its
					// default.
					languagemaster languageMaster = new languagemaster();
					// ToList() builds a fresh copy on every access, so each field read here copies
					// the whole server list again.
					languageMaster.languageid = languageMastersDetailsSavetoDB.objLanguageTypeList.ToList()[i].LanguageID;
					languageMaster.languagename = languageMastersDetailsSavetoDB.objLanguageTypeList.ToList()[i].LanguageTypeName;

					try
					{
						// If the row breaks a table constraint, for example a repeated primary key
						// when the same list is saved twice without deleting first, SQLite-net
						// throws and the catch sets the flag to false.
						ApiConstants._gbconnection.Insert(languageMaster);
						savedorNot = true;
					}
					catch (Exception ex)
					{
						// The exception object is not used. Only the flag records the failure, and
						// the loop goes on to the next entry.
						savedorNot = false;
					}
				}
			}
			return savedorNot;
		}


        /// <summary>
        /// Update in SQLite-net matches rows by primary key. A key that has no stored row changes
        /// nothing and is not treated as a failure here.
        /// </summary>
        public bool UpdateContactTypeMasters(List<contacttypemaster> ContactTypeMastersDetailsSavetoDB)
        {
            // Starts false so that a null or empty list returns false without touching the table.
            bool savedorNot = false;
            if (ContactTypeMastersDetailsSavetoDB != null && ContactTypeMastersDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < ContactTypeMastersDetailsSavetoDB.Count; i++)
                {
                    // A new object carrying only id and name is sent. Because SQLite-net's Update
                    // writes every mapped column, any other column on contacttypemaster would be
                    // set to the new object's defaults.
                    contacttypemaster titleMaster = new contacttypemaster();
                    titleMaster.conatcttypeid = ContactTypeMastersDetailsSavetoDB.ToList()[i].conatcttypeid;
                    titleMaster.conatcttypname = ContactTypeMastersDetailsSavetoDB.ToList()[i].conatcttypname;

                    try
                    {
                        // The row is chosen by primary key. An id with no stored row changes
                        // nothing and raises no exception, so the flag still becomes true.
                        ApiConstants._gbconnection.Update(titleMaster);
                        savedorNot = true;
                    }
                    catch (SQLiteException ex)
                    {
                        // Only SQLiteException is caught here, while the inserts catch Exception.
                        // Any other exception type leaves the method at once and skips the
                        // remaining entries.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Same rules as the contact type update: rows are matched by primary key, the result
        /// reflects only the last row, and only SQLiteException is caught.
        /// </summary>
        public bool UpdateLanguageMasters(List<languagemaster> languageMastersDetails)
        {
            bool savedorNot = false;
            if (languageMastersDetails != null && languageMastersDetails.Count > 0)
            {
                for (int i = 0; i < languageMastersDetails.Count; i++)
                {
                    // Built from scratch like the contact type update, so the caller's object is
                    // never passed to the connection.
                    languagemaster languageMaster = new languagemaster();
                    languageMaster.languageid = languageMastersDetails.ToList()[i].languageid;
                    languageMaster.languagename = languageMastersDetails.ToList()[i].languagename;

                    try
                    {
                        // languageid on the new object picks the row, and languagename is the
                        // value written to it.
                        ApiConstants._gbconnection.Update(languageMaster);
                        savedorNot = true;
                    }
                    catch (SQLiteException ex)
                    {
                        // A failure marks false, but a later successful row sets it back to true.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

		#endregion


		#region TitleMasters
		/// <summary>
		/// Title rows are deleted by primary key. The result is true for any non-null list and
		/// false only for null.
		/// </summary>
		public bool DeleteTitleMasters(List<titlemaster> titleMastersDetails)
		{
			bool success = false;
			if (titleMastersDetails != null)
			{
				// Each Delete runs on its own, with no transaction. A throw partway through leaves
				// the earlier deletions in effect.
				foreach (var item in titleMastersDetails) ApiConstants._gbconnection.Delete(item);
				success = true;
			}
			return success;

		}

		/// <summary>
		/// Titles get a plain "Select" placeholder with id 0 at index 0, so a selected index of 0
		/// means nothing was chosen.
		/// </summary>
		public List<MasterDataModel> getTitleMasterslistfromDB()
		{
			// Builds the title picker from titlemaster: titleid becomes the entry id and titlename
			// the entry text.
			List<MasterDataModel> getTitleMasterslistfromDB = new List<MasterDataModel>();
			List<titlemaster> titleMastersListFromDB = new List<titlemaster>();
			// Reads every title row. An empty table gives a list holding only the "Select" entry.
			titleMastersListFromDB = ApiConstants._gbconnection.Table<titlemaster>().ToList();
			MasterDataModel selectTitle = new MasterDataModel();
			selectTitle.id = 0;
			selectTitle.title = "Select";
			getTitleMasterslistfromDB.Add(selectTitle);
			for (int i = 0; i < titleMastersListFromDB.Count; i++)
			{
				// A fresh MasterDataModel for each row keeps entries independent of each other in
				// the returned list.
				selectTitle = new MasterDataModel();
				selectTitle.id = titleMastersListFromDB[i].titleid;
				selectTitle.title = titleMastersListFromDB[i].titlename;
				getTitleMasterslistfromDB.Add(selectTitle);
			}
			return getTitleMasterslistfromDB;
		}

		/// <summary>
		/// Copies only id and name into a new row instead of inserting the caller's objects. Any
		/// other fields on the input are not stored.
		/// </summary>
		public bool InsertTitleMasters(List<titlemaster> titleMastersDetailsSavetoDB)
		{
			bool savedorNot = false;
			// Null or empty input returns false with nothing written. A list whose last insert
			// failed also returns false, so the value alone does not show which case happened.
			if (titleMastersDetailsSavetoDB != null && titleMastersDetailsSavetoDB.Count > 0)
			{
				for (int i = 0; i < titleMastersDetailsSavetoDB.Count; i++)
				{
					// Copying into a new titlemaster means the caller's objects are never handed
					// to Insert, and so are never changed by it.
					titlemaster titleMaster = new titlemaster();
					titleMaster.titleid = titleMastersDetailsSavetoDB.ToList()[i].titleid;
					titleMaster.titlename = titleMastersDetailsSavetoDB.ToList()[i].titlename;

					try
					{
						// Each insert commits on its own. A failure in the middle leaves the rows
						// before it in the table.
						ApiConstants._gbconnection.Insert(titleMaster);
						savedorNot = true;
					}
					catch (Exception ex)
					{
						// The error is swallowed; the next title is still tried and can set the
						// flag back to true.
						savedorNot = false;
					}
				}
			}
			return savedorNot;
		}


		/// <summary>
		/// Maps the server's TitleID and TitleName fields onto the local columns. Despite the name,
		/// it runs synchronously.
		/// </summary>
		public bool InsertTitleMastersAsync(AllMastersModel titleMastersDetailsSavetoDB)
		{
			// The model must be non-null. Only objTitleMasterList is tested for null and
			// emptiness.
			bool savedorNot = false;
			if (titleMastersDetailsSavetoDB.objTitleMasterList != null && titleMastersDetailsSavetoDB.objTitleMasterList.Count > 0)
			{
				for (int i = 0; i < titleMastersDetailsSavetoDB.objTitleMasterList.Count; i++)
				{
					// Server fields TitleID and TitleName are renamed here to the lowercase
					// titleid and titlename columns that getTitleMasterslistfromDB reads back.
					titlemaster titleMaster = new titlemaster();
					titleMaster.titleid = titleMastersDetailsSavetoDB.objTitleMasterList.ToList()[i].TitleID;
					titleMaster.titlename = titleMastersDetailsSavetoDB.objTitleMasterList.ToList()[i].TitleName;

					try
					{
						// Runs on the calling thread, because the method returns a bool, not a
						// task.
						ApiConstants._gbconnection.Insert(titleMaster);
						savedorNot = true;
					}
					catch (Exception ex)
					{
						// A failed entry is skipped silently, and later entries are still
						// inserted.
						savedorNot = false;
					}
				}
			}
			return savedorNot;
		}

        /// <summary>
        /// Maps ContactTypeID and ContactTypeName from the server model onto the local contact type
        /// columns.
        /// </summary>
        public bool InsertContactTypeMastersAsync(AllMastersModel titleMastersDetailsSavetoDB)
        {
            // The model must not be null. A null or empty objContactTypeList gives false and
            // writes nothing.
            bool savedorNot = false;
            if (titleMastersDetailsSavetoDB.objContactTypeList != null && titleMastersDetailsSavetoDB.objContactTypeList.Count > 0)
            {
                for (int i = 0; i < titleMastersDetailsSavetoDB.objContactTypeList.Count; i++)
                {
                    // ContactTypeID and ContactTypeName from the server model land in
                    // conatcttypeid and conatcttypname, the columns getContacttypelistfromDB
                    // reads.
                    contacttypemaster titleMaster = new contacttypemaster();
                    titleMaster.conatcttypeid = titleMastersDetailsSavetoDB.objContactTypeList.ToList()[i].ContactTypeID;
                    titleMaster.conatcttypname = titleMastersDetailsSavetoDB.objContactTypeList.ToList()[i].ContactTypeName;

                    try
                    {
                        // With no transaction, each contact type that inserts stays stored even if
                        // a later one fails.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is dropped, and the loop goes on to the next entry.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Stores contact type rows handed in as table objects. Only conatcttypeid and
        /// conatcttypname are copied; other fields of the input are not stored.
        /// </summary>
        public bool InsertContactTypeMasters(List<contacttypemaster> ContactTypeMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            // Null or empty input returns false before the table is touched.
            if (ContactTypeMastersDetailsSavetoDB != null && ContactTypeMastersDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < ContactTypeMastersDetailsSavetoDB.Count; i++)
                {
                    contacttypemaster titleMaster = new contacttypemaster();
                    titleMaster.conatcttypeid = ContactTypeMastersDetailsSavetoDB.ToList()[i].conatcttypeid;
                    titleMaster.conatcttypname = ContactTypeMastersDetailsSavetoDB.ToList()[i].conatcttypname;

                    try
                    {
                        // A clash with an existing row, such as a repeated key, throws here and is
                        // caught below instead of stopping the loop.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }
        #endregion 

		#region GenderMasters
		/// <summary>
		/// Gender rows are removed by primary key. The result is true for any non-null list and
		/// false only for null.
		/// </summary>
		public bool DeleteGenderMasters(List<gendermaster> genderMastersDetails)
		{
			bool success = false;
			if (genderMastersDetails != null)
			{
				// Any Delete exception passes straight to the caller. Gender rows already deleted
				// earlier in the list stay deleted.
				foreach (var item in genderMastersDetails) ApiConstants._gbconnection.Delete(item);
				success = true;
			}
			return success;

		}

		/// <summary>
		/// The result reports only whether the last row was inserted, not whether all of them were.
		/// </summary>
		public bool InsertGenderMasters(List<gendermaster> genderMastersDetailsSavetoDB)
		{
			// Null or empty input returns false and writes nothing.
			bool savedorNot = false;
			if (genderMastersDetailsSavetoDB != null && genderMastersDetailsSavetoDB.Count > 0)
			{
				for (int i = 0; i < genderMastersDetailsSavetoDB.Count; i++)
				{
					// Only genderid and gendername are carried over into the new gendermaster.
					gendermaster titleMaster = new gendermaster();
					titleMaster.genderid = genderMastersDetailsSavetoDB.ToList()[i].genderid;
					titleMaster.gendername = genderMastersDetailsSavetoDB.ToList()[i].gendername;

					try
					{
						// Each gender row is inserted and committed by itself.
						ApiConstants._gbconnection.Insert(titleMaster);
						savedorNot = true;
					}
					catch (Exception ex)
					{
						// Failures are swallowed per row. The loop keeps going, so later rows can
						// still be stored.
						savedorNot = false;
					}
				}
			}
			return savedorNot;
		}


		/// <summary>
		/// Saves the server's gender list. Despite the name, it runs synchronously and returns a
		/// plain bool. The model must be non-null, and the outcome of the last entry decides the
		/// result.
		/// </summary>
		public bool InsertGenderMastersAsync(AllMastersModel genderMastersDetailsSavetoDB)
		{
			bool savedorNot = false;
			if (genderMastersDetailsSavetoDB.objGenderInfoList != null && genderMastersDetailsSavetoDB.objGenderInfoList.Count > 0)
			{
				for (int i = 0; i < genderMastersDetailsSavetoDB.objGenderInfoList.Count; i++)
				{
					gendermaster titleMaster = new gendermaster();
					// GenderID and GenderName from the server map onto genderid and gendername,
					// which getGenderMasterslistfromDB reads back.
					titleMaster.genderid = genderMastersDetailsSavetoDB.objGenderInfoList.ToList()[i].GenderID;
					titleMaster.gendername = genderMastersDetailsSavetoDB.objGenderInfoList.ToList()[i].GenderName;

					try
					{
						// No transaction is used, so a failure midway leaves the earlier gender
						// rows in place.
						ApiConstants._gbconnection.Insert(titleMaster);
						savedorNot = true;
					}
					catch (Exception ex)
					{
						// The exception is discarded, and the flag is the only trace of the
						// failure.
						savedorNot = false;
					}
				}
			}
			return savedorNot;
		}



		/// <summary>
		/// The gender pick list starts with a "Select" entry that has id 0.
		/// </summary>
		public List<MasterDataModel> getGenderMasterslistfromDB()
		{
			// The picker's ids are genderid values, so a caller's selected id matches the stored
			// key directly. 0 means the placeholder.
			List<MasterDataModel> getTitleMasterslistfromDB = new List<MasterDataModel>();
			List<gendermaster> titleMastersListFromDB = new List<gendermaster>();
			// Reads the whole gendermaster table with no ordering, so the entries follow SQLite's
			// row order.
			titleMastersListFromDB = ApiConstants._gbconnection.Table<gendermaster>().ToList();
			MasterDataModel selectTitle = new MasterDataModel();
			selectTitle.id = 0;
			selectTitle.title = "Select";
			getTitleMasterslistfromDB.Add(selectTitle);
			for (int i = 0; i < titleMastersListFromDB.Count; i++)
			{
				// A new model for each row keeps the entries separate objects.
				selectTitle = new MasterDataModel();
				selectTitle.id = titleMastersListFromDB[i].genderid;
				selectTitle.title = titleMastersListFromDB[i].gendername;
				getTitleMasterslistfromDB.Add(selectTitle);
			}
			return getTitleMasterslistfromDB;
		}
		#endregion

		#region Address Type Masters
		/// <summary>
		/// Address type rows are deleted by primary key. Any non-null list, even an empty one,
		/// gives true.
		/// </summary>
		public bool DeleteAddressTypeMasters(List<addresstypemaster> addresstypeMastersDetails)
		{
			bool success = false;
			if (addresstypeMastersDetails != null)
			{
				// No try here either, so one failing Delete aborts the rest and the exception
				// propagates to the caller.
				foreach (var item in addresstypeMastersDetails) ApiConstants._gbconnection.Delete(item);
				success = true;
			}
			return success;

		}
		/// <summary>
		/// The address type pick list starts with a "Select" entry that has id 0, followed by every
		/// stored address type.
		/// </summary>
		public List<MasterDataModel> getAddressTypeMasterslistfromDB()
		{
			// Builds the address type picker from addresstypeid and addresstypename.
			List<MasterDataModel> getOrganisationMasterslistfromDB = new List<MasterDataModel>();
			List<addresstypemaster> addresstypeMastersListFromDB = new List<addresstypemaster>();
			// Reads all address types. Unlike Getaddresstypeexceptprofile, it keeps every row.
			addresstypeMastersListFromDB = ApiConstants._gbconnection.Table<addresstypemaster>().ToList();
			MasterDataModel selectOrgtype = new MasterDataModel();
			selectOrgtype.id = 0;
			selectOrgtype.title = "Select";
			getOrganisationMasterslistfromDB.Add(selectOrgtype);
			for (int i = 0; i < addresstypeMastersListFromDB.Count; i++)
			{
				// A fresh object for each row, so each picker entry holds its own values.
				selectOrgtype = new MasterDataModel();
				selectOrgtype.id = addresstypeMastersListFromDB[i].addresstypeid;
				selectOrgtype.title = addresstypeMastersListFromDB[i].addresstypename;
				getOrganisationMasterslistfromDB.Add(selectOrgtype);
			}
			return getOrganisationMasterslistfromDB;
		}

		/// <summary>
		/// Stores address type rows from table objects, copying only addresstypeid and
		/// addresstypename.
		/// </summary>
		public bool InsertAddressTypeMasters(List<addresstypemaster> addresstypeMastersDetailsSavetoDB)
		{
			bool savedorNot = false;
			// Null or empty input returns false without any write.
			if (addresstypeMastersDetailsSavetoDB != null && addresstypeMastersDetailsSavetoDB.Count > 0)
			{
				for (int i = 0; i < addresstypeMastersDetailsSavetoDB.Count; i++)
				{
					addresstypemaster titleMaster = new addresstypemaster();
					titleMaster.addresstypeid = addresstypeMastersDetailsSavetoDB.ToList()[i].addresstypeid;
					titleMaster.addresstypename = addresstypeMastersDetailsSavetoDB.ToList()[i].addresstypename;

					try
					{
						// Each insert stands alone. Earlier rows stay stored if a later one
						// throws.
						ApiConstants._gbconnection.Insert(titleMaster);
						savedorNot = true;
					}
					catch (Exception ex)
					{
						// Errors are swallowed, so a caller learns of a failure only if it was the
						// last row.
						savedorNot = false;
					}
				}
			}
			return savedorNot;
		}

		/// <summary>
		/// Saves the server's address types. Despite the name, the method is synchronous. The model
		/// must be non-null, and the result reflects the last entry tried.
		/// </summary>
		public bool InsertAddressTypeMastersAsync(AllMastersModel addresstypeMastersDetailsSavetoDB)
		{
			bool savedorNot = false;
			if (addresstypeMastersDetailsSavetoDB.objAddressTypeList != null && addresstypeMastersDetailsSavetoDB.objAddressTypeList.Count > 0)
			{
				for (int i = 0; i < addresstypeMastersDetailsSavetoDB.objAddressTypeList.Count; i++)
				{
					addresstypemaster titleMaster = new addresstypemaster();
					// AddressTypeID and AddressTypeName are renamed to the lowercase columns the
					// address type pickers read.
					titleMaster.addresstypeid = addresstypeMastersDetailsSavetoDB.objAddressTypeList.ToList()[i].AddressTypeID;
					titleMaster.addresstypename = addresstypeMastersDetailsSavetoDB.objAddressTypeList.ToList()[i].AddressTypeName;

					try
					{
						// A duplicate key or other constraint error throws here and is handled in
						// the catch.
						ApiConstants._gbconnection.Insert(titleMaster);
						savedorNot = true;
					}
					catch (Exception ex)
					{
						// The failed entry is skipped, and later entries still run.
						savedorNot = false;
					}
				}
			}
			return savedorNot;
		}
		#endregion



		#region UserTypeMasters

		/// <summary>
		/// User type rows are deleted by primary key. The result is true for any non-null list and
		/// false only for null.
		/// </summary>
		public bool DeleteUserTypeMasters(List<usertypemaster> usertypeMastersDetails)
		{
			bool success = false;
			if (usertypeMastersDetails != null)
			{
				// An exception from Delete is not caught and stops the loop partway through.
				foreach (var item in usertypeMastersDetails) ApiConstants._gbconnection.Delete(item);
				success = true;
			}
			return success;

		}
		/// <summary>
		/// The user type pick list starts with a "Select" entry that has id 0.
		/// </summary>
		public List<MasterDataModel> getUserTypeMasterslistfromDB()
		{
			// Builds the user type picker. usertypeid becomes the id and usertypename the text.
			List<MasterDataModel> getOrganisationMasterslistfromDB = new List<MasterDataModel>();
			List<usertypemaster> addresstypeMastersListFromDB = new List<usertypemaster>();
			// Reads every usertypemaster row. An empty table leaves only the placeholder.
			addresstypeMastersListFromDB = ApiConstants._gbconnection.Table<usertypemaster>().ToList();
			MasterDataModel selectOrgtype = new MasterDataModel();
			selectOrgtype.id = 0;
			selectOrgtype.title = "Select";
			getOrganisationMasterslistfromDB.Add(selectOrgtype);
			for (int i = 0; i < addresstypeMastersListFromDB.Count; i++)
			{
				// Each row gets its own MasterDataModel so entries do not share state.
				selectOrgtype = new MasterDataModel();
				selectOrgtype.id = addresstypeMastersListFromDB[i].usertypeid;
				selectOrgtype.title = addresstypeMastersListFromDB[i].usertypename;
				getOrganisationMasterslistfromDB.Add(selectOrgtype);
			}
			return getOrganisationMasterslistfromDB;
		}

		/// <summary>
		/// Stores user type rows given as table objects. Only usertypeid and usertypename are
		/// copied.
		/// </summary>
		public bool InsertUserTypeMasters(List<usertypemaster> addresstypeMastersDetailsSavetoDB)
		{
			bool savedorNot = false;
			// Null or empty input returns false with nothing written.
			if (addresstypeMastersDetailsSavetoDB != null && addresstypeMastersDetailsSavetoDB.Count > 0)
			{
				for (int i = 0; i < addresstypeMastersDetailsSavetoDB.Count; i++)
				{
					usertypemaster titleMaster = new usertypemaster();
					titleMaster.usertypeid = addresstypeMastersDetailsSavetoDB.ToList()[i].usertypeid;
					titleMaster.usertypename = addresstypeMastersDetailsSavetoDB.ToList()[i].usertypename;

					try
					{
						// Each row commits on its own, with no transaction across the loop.
						ApiConstants._gbconnection.Insert(titleMaster);
						savedorNot = true;
					}
					catch (Exception ex)
					{
						// The error is dropped and the next row is still tried.
						savedorNot = false;
					}
				}
			}
			return savedorNot;
		}

		/// <summary>
		/// Saves the server's user types from objUserTypeList. It runs synchronously and needs a
		/// non-null model.
		/// </summary>
		public bool InsertUserTypeMastersforAsync(AllMastersModel UsertypeMastersDetailsSavetoDB)
		{
			bool savedorNot = false;
			if (UsertypeMastersDetailsSavetoDB.objUserTypeList != null && UsertypeMastersDetailsSavetoDB.objUserTypeList.Count > 0)
			{
				for (int i = 0; i < UsertypeMastersDetailsSavetoDB.objUserTypeList.Count; i++)
				{
					usertypemaster titleMaster = new usertypemaster();
					// UserTypeID and UserTypeName map onto usertypeid and usertypename.
					titleMaster.usertypeid = UsertypeMastersDetailsSavetoDB.objUserTypeList.ToList()[i].UserTypeID;
					titleMaster.usertypename = UsertypeMastersDetailsSavetoDB.objUserTypeList.ToList()[i].UserTypeName;

					try
					{
						// A constraint failure such as a repeated id is caught below, and the loop
						// continues.
						ApiConstants._gbconnection.Insert(titleMaster);
						savedorNot = true;
					}
					catch (Exception ex)
					{
						// Only the flag records the failure. A later success sets it back to true.
						savedorNot = false;
					}
				}
			}
			return savedorNot;
		}

		#endregion

        #region ContactPreferenceTypeMasters
        /// <summary>
        /// Stores the usertypeid and usertypename fields into the contactpreferencetype table.
        /// </summary>
        public bool InsertContactPreferenceType(List<contactpreferencetype> ContactpreferencetypeDetailsSavetoDB)
        {
            // Null or empty input returns false before any insert.
            bool savedorNot = false;
            if (ContactpreferencetypeDetailsSavetoDB != null && ContactpreferencetypeDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < ContactpreferencetypeDetailsSavetoDB.Count; i++)
                {
                    // Only the two usertype fields are copied, so any other column of
                    // contactpreferencetype keeps its default.
                    contactpreferencetype addressTypeMaster = new contactpreferencetype();
                    addressTypeMaster.usertypeid = ContactpreferencetypeDetailsSavetoDB.ToList()[i].usertypeid;
                    addressTypeMaster.usertypename = ContactpreferencetypeDetailsSavetoDB.ToList()[i].usertypename;

                    try
                    {
                        // Each row is inserted on its own. A failure does not undo the rows
                        // inserted before it.
                        ApiConstants._gbconnection.Insert(addressTypeMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is discarded, and the loop continues with the next entry.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Fills contactpreferencetype from objUserTypeList, the same server list
        /// InsertUserTypeMastersforAsync stores in usertypemaster, so both tables receive the same
        /// ids and names. It runs synchronously and needs a non-null model.
        /// </summary>
        public bool InsertContactPreferenceTypeforAsync(AllMastersModel ContactpreferencetypeDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (ContactpreferencetypeDetailsSavetoDB.objUserTypeList != null && ContactpreferencetypeDetailsSavetoDB.objUserTypeList.Count > 0)
            {
                for (int i = 0; i < ContactpreferencetypeDetailsSavetoDB.objUserTypeList.Count; i++)
                {
                    contactpreferencetype titleMaster = new contactpreferencetype();
                    // UserTypeID and UserTypeName go into the usertypeid and usertypename columns,
                    // which getContactPreferenceTypefromDB reads back.
                    titleMaster.usertypeid = ContactpreferencetypeDetailsSavetoDB.objUserTypeList.ToList()[i].UserTypeID;
                    titleMaster.usertypename = ContactpreferencetypeDetailsSavetoDB.objUserTypeList.ToList()[i].UserTypeName;

                    try
                    {
                        // Each entry is committed on its own. Entries before a failure stay
                        // stored.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // Failure is recorded only in the flag, and later entries can reset it to
                        // true.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Updates contact preference rows by primary key. An id with no stored row changes nothing
        /// and still counts as success, and only SQLiteException is caught.
        /// </summary>
        public bool UpdateContactPreferenceType(List<contactpreferencetype> ContactpreferencetypeDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (ContactpreferencetypeDetailsSavetoDB != null && ContactpreferencetypeDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < ContactpreferencetypeDetailsSavetoDB.Count; i++)
                {
                    // A new object is sent, so Update writes usertypename from the input, and any
                    // other mapped column gets the new object's defaults.
                    contactpreferencetype addressTypeMaster = new contactpreferencetype();
                    addressTypeMaster.usertypeid = ContactpreferencetypeDetailsSavetoDB.ToList()[i].usertypeid;
                    addressTypeMaster.usertypename = ContactpreferencetypeDetailsSavetoDB.ToList()[i].usertypename;

                    try
                    {
                        // SQLite-net's Update sets every non-key column of the row whose key
                        // matches.
                        ApiConstants._gbconnection.Update(addressTypeMaster);
                        savedorNot = true;
                    }
                    catch (SQLiteException ex)
                    {
                        // A SQLiteException marks this row as failed. Other exception types leave
                        // the method and skip the remaining rows.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Contact preference rows are deleted by primary key. The result is true for any non-null
        /// list and false only for null.
        /// </summary>
        public bool DeleteContactPreferenceType(List<contactpreferencetype> languageMastersDetails)
        {
            bool success = false;
            if (languageMastersDetails != null)
            {
                // With no try block, an exception here stops the loop and reaches the caller.
                foreach (var item in languageMastersDetails) ApiConstants._gbconnection.Delete(item);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Uses the same "Select Contact Type" placeholder text as the contact type list.
        /// </summary>
        public List<MasterDataModel> getContactPreferenceTypefromDB()
        {
            // Maps usertypeid to the entry id and usertypename to its text, in table order after
            // the placeholder.
            List<MasterDataModel> getTitleMasterslistfromDB = new List<MasterDataModel>();
            List<contactpreferencetype> titleMastersListFromDB = new List<contactpreferencetype>();
            // Reads the whole contactpreferencetype table. An empty table gives just the
            // placeholder.
            titleMastersListFromDB = ApiConstants._gbconnection.Table<contactpreferencetype>().ToList();
            MasterDataModel selectTitle = new MasterDataModel();
            selectTitle.id = 0;
            selectTitle.title = "Select Contact Type";
            getTitleMasterslistfromDB.Add(selectTitle);
            for (int k = 0; k < titleMastersListFromDB.Count; k++)
            {
                // A fresh model for each row, so no two entries share one object.
                selectTitle = new MasterDataModel();
                selectTitle.id = titleMastersListFromDB[k].usertypeid;
                selectTitle.title = titleMastersListFromDB[k].usertypename;
                getTitleMasterslistfromDB.Add(selectTitle);
            }
            return getTitleMasterslistfromDB;
        }
        #endregion 


        #region CountryCodeMasters

        /// <summary>
        /// No placeholder entry is added here, so index 0 is the first stored country code.
        /// </summary>
        public List<MasterDataModel> GetCountrycodeMasterslistfromDB()
        {
            // Maps CountryID to id and CountryCodes to title. The country name is not carried
            // over.
            List<MasterDataModel> getOrganisationMasterslistfromDB = new List<MasterDataModel>();
            List<CountryCode> organisationMastersListFromDB = new List<CountryCode>();
            // Reads every CountryCode row in one query, with no ordering.
            organisationMastersListFromDB = ApiConstants._gbconnection.Table<CountryCode>().ToList();
            MasterDataModel selectOrgtype = new MasterDataModel();
            for (int i = 0; i < organisationMastersListFromDB.Count; i++)
            {
                // Each row gets its own model, so changing one entry later does not affect
                // another.
                selectOrgtype = new MasterDataModel();
                selectOrgtype.id = organisationMastersListFromDB[i].CountryID;
                selectOrgtype.title = organisationMastersListFromDB[i].CountryCodes;
                getOrganisationMasterslistfromDB.Add(selectOrgtype);
            }
            return getOrganisationMasterslistfromDB;
        }

        /// <summary>
        /// Same as GetCountrycodeMasterslistfromDB, but with a "Select" entry of id 0 at the front.
        /// </summary>
        public static List<MasterDataModel> GetCountrycodelistfromDB()
        {
            // Static, so callers can use it without an instance. It reads the same shared
            // connection as the instance methods.
            List<MasterDataModel> getOrganisationMasterslistfromDB = new List<MasterDataModel>();
            List<CountryCode> organisationMastersListFromDB = new List<CountryCode>();
            // An empty country table still yields the single "Select" entry.
            organisationMastersListFromDB = ApiConstants._gbconnection.Table<CountryCode>().ToList();
            MasterDataModel selectOrgtype = new MasterDataModel();
            selectOrgtype.id = 0;
            selectOrgtype.title = "Select";
            getOrganisationMasterslistfromDB.Add(selectOrgtype);
            for (int i = 0; i < organisationMastersListFromDB.Count; i++)
            {
                // The title is the code text from CountryCodes, not the country's name.
                selectOrgtype = new MasterDataModel();
                selectOrgtype.id = organisationMastersListFromDB[i].CountryID;
                selectOrgtype.title = organisationMastersListFromDB[i].CountryCodes;
                getOrganisationMasterslistfromDB.Add(selectOrgtype);
            }
            return getOrganisationMasterslistfromDB;
        }

        /// <summary>
        /// Returns every country with id, code text in title and CountryName in name, with no
        /// placeholder. An empty table gives an empty list.
        /// </summary>
        public static List<MasterDataModel> GetCountrycodeMastersDB()
        {
            List<MasterDataModel> getOrganisationMasterslistfromDB = new List<MasterDataModel>();
            List<CountryCode> organisationMastersListFromDB = new List<CountryCode>();
            organisationMastersListFromDB = ApiConstants._gbconnection.Table<CountryCode>().ToList();
            MasterDataModel selectOrgtype = new MasterDataModel();
            for (int i = 0; i < organisationMastersListFromDB.Count; i++)
            {
                selectOrgtype = new MasterDataModel();
                selectOrgtype.id = organisationMastersListFromDB[i].CountryID;
                selectOrgtype.title = organisationMastersListFromDB[i].CountryCodes;
                // Unlike the other country lists, this one also fills name, so callers get both
                // the code and the country name.
                selectOrgtype.name = organisationMastersListFromDB[i].CountryName;
                getOrganisationMasterslistfromDB = getOrganisationMasterslistfromDB.OrderBy(x => x.id).ToList();
                getOrganisationMasterslistfromDB.Add(selectOrgtype);
            }
            return getOrganisationMasterslistfromDB;
        }

        /// <summary>
        /// Also copies RefreshDateTime, which the list-based InsertCountryCode does not copy.
        /// </summary>
        public bool InsertCountryCodeAsync(AllMastersModel objCountryCodeDetailsSavetoDB)
        {
            // The model must be non-null. A null or empty objCountryCodeList returns false without
            // writing.
            bool savedorNot = false;
            if (objCountryCodeDetailsSavetoDB.objCountryCodeList != null && objCountryCodeDetailsSavetoDB.objCountryCodeList.Count > 0)
            {
                for (int i = 0; i < objCountryCodeDetailsSavetoDB.objCountryCodeList.Count; i++)
                {
                    // A new CountryCode is built for each entry, so the server objects are never
                    // passed to Insert.
                    CountryCode titleMaster = new CountryCode();
                    titleMaster.CountryID = objCountryCodeDetailsSavetoDB.objCountryCodeList.ToList()[i].CountryID;
                    titleMaster.CountryCodes = objCountryCodeDetailsSavetoDB.objCountryCodeList.ToList()[i].CountryCodes;
                    titleMaster.CountryName = objCountryCodeDetailsSavetoDB.objCountryCodeList.ToList()[i].CountryName;
                    titleMaster.RefreshDateTime = objCountryCodeDetailsSavetoDB.objCountryCodeList.ToList()[i].RefreshDateTime;

                    try
                    {
                        // Each country commits on its own. A failure partway leaves the earlier
                        // countries stored.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is not used. The loop moves on, and the last entry decides
                        // the result.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Stores CountryCode rows handed in directly, copying id, code and name into fresh objects
        /// before each insert.
        /// </summary>
        public bool InsertCountryCode(List<CountryCode> objCountryCodeDetailsSavetoDB)
        {
            bool savedorNot = false;
            // Null or empty input returns false, and nothing is written.
            if (objCountryCodeDetailsSavetoDB != null && objCountryCodeDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < objCountryCodeDetailsSavetoDB.Count; i++)
                {
                    CountryCode titleMaster = new CountryCode();
                    titleMaster.CountryID = objCountryCodeDetailsSavetoDB.ToList()[i].CountryID;
                    titleMaster.CountryCodes = objCountryCodeDetailsSavetoDB.ToList()[i].CountryCodes;
                    titleMaster.CountryName = objCountryCodeDetailsSavetoDB.ToList()[i].CountryName;

                    try
                    {
                        // An insert that violates a constraint, such as a repeated key, throws and
                        // is caught below.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // Errors are swallowed per row, so a caller can only tell that the last
                        // row failed.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }
        #endregion


        #region SpecializationMasters 
        /// <summary>
        /// Specialization rows are deleted by primary key. The result is true for any non-null list
        /// and false only for null.
        /// </summary>
        public bool DeleteSpecializationMasters(List<specializationmasters> SpecializationMastersDetails)
        {
            bool success = false;
            if (SpecializationMastersDetails != null)
            {
                // Any Delete exception escapes, leaving the rows before it deleted and the rows
                // after it in place.
                foreach (var item in SpecializationMastersDetails) ApiConstants._gbconnection.Delete(item);
                success = true;
            }
            return success;

        }

        /// <summary>
        /// The specialization pick list starts with a "Select" entry that has id 0.
        /// </summary>
        public List<MasterDataModel> getSpecializationMasterslistfromDB()
        {
            // Builds the specialization picker from Specializationid and SpecializationName.
            List<MasterDataModel> getTitleMasterslistfromDB = new List<MasterDataModel>();
            List<specializationmasters> titleMastersListFromDB = new List<specializationmasters>();
            // Reads every specializationmasters row in SQLite's order.
            titleMastersListFromDB = ApiConstants._gbconnection.Table<specializationmasters>().ToList();
            MasterDataModel selectTitle = new MasterDataModel();
            selectTitle.id = 0;
            selectTitle.title = "Select";
            getTitleMasterslistfromDB.Add(selectTitle);
            for (int i = 0; i < titleMastersListFromDB.Count; i++)
            {
                // One model per row keeps each picker entry independent.
                selectTitle = new MasterDataModel();
                selectTitle.id = titleMastersListFromDB[i].Specializationid;
                selectTitle.title = titleMastersListFromDB[i].SpecializationName;
                getTitleMasterslistfromDB.Add(selectTitle);
            }
            return getTitleMasterslistfromDB;
        }

        /// <summary>
        /// Stores specialization rows from table objects. Only the id and the name are copied.
        /// </summary>
        public bool InsertSpecializationMasters(List<specializationmasters> SpecializationMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            // Null or empty input returns false with no write.
            if (SpecializationMastersDetailsSavetoDB != null && SpecializationMastersDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < SpecializationMastersDetailsSavetoDB.Count; i++)
                {
                    specializationmasters titleMaster = new specializationmasters();
                    titleMaster.Specializationid = SpecializationMastersDetailsSavetoDB.ToList()[i].Specializationid;
                    titleMaster.SpecializationName = SpecializationMastersDetailsSavetoDB.ToList()[i].SpecializationName;

                    try
                    {
                        // Each insert commits by itself, with no transaction around the loop.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is dropped, and a later success can set the flag back to
                        // true.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Saves the server's specializations. It runs synchronously, the model must be non-null,
        /// and the last entry tried decides the result.
        /// </summary>
        public bool InsertSpecializationMastersforAsync(AllMastersModel SpecializationMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (SpecializationMastersDetailsSavetoDB.objSpecializationMasterList != null && SpecializationMastersDetailsSavetoDB.objSpecializationMasterList.Count > 0)
            {
                for (int i = 0; i < SpecializationMastersDetailsSavetoDB.objSpecializationMasterList.Count; i++)
                {
                    specializationmasters titleMaster = new specializationmasters();
                    // The server model spells these members SpecilizationID and SpecilizationName.
                    titleMaster.Specializationid = SpecializationMastersDetailsSavetoDB.objSpecializationMasterList.ToList()[i].SpecilizationID;
                    titleMaster.SpecializationName = SpecializationMastersDetailsSavetoDB.objSpecializationMasterList.ToList()[i].SpecilizationName;

                    try
                    {
                        // A constraint error on one specialization is caught, and the loop
                        // continues.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // Only the flag notes the failure, and the loop moves on.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }
        #endregion


        #region doctorhospitallistMasters


        /// <summary>
        /// The hospital pick list starts with a "Select" entry that has id 0.
        /// </summary>
        public List<MasterDataModel> getDoctorhospitallistMastersfromDB()
        {
            // Maps HospitalID to id and HospitalName to title for the hospital picker.
            List<MasterDataModel> getTitleMasterslistfromDB = new List<MasterDataModel>();
            List<doctorhospitallistmaster> titleMastersListFromDB = new List<doctorhospitallistmaster>();
            // Reads all doctorhospitallistmaster rows. An empty table gives only the placeholder.
            titleMastersListFromDB = ApiConstants._gbconnection.Table<doctorhospitallistmaster>().ToList();
            MasterDataModel selectTitle = new MasterDataModel();
            selectTitle.id = 0;
            selectTitle.title = "Select";
            getTitleMasterslistfromDB.Add(selectTitle);
            for (int i = 0; i < titleMastersListFromDB.Count; i++)
            {
                // Each row gets its own MasterDataModel.
                selectTitle = new MasterDataModel();
                selectTitle.id = titleMastersListFromDB[i].HospitalID;
                selectTitle.title = titleMastersListFromDB[i].HospitalName;
                getTitleMasterslistfromDB.Add(selectTitle);
            }
            return getTitleMasterslistfromDB;
        }

        /// <summary>
        /// Copies HospitalID and HospitalName from the server's ObjHospitalNamesList items into
        /// doctorhospitallistmaster rows. Null or empty input returns false.
        /// </summary>
        public bool InsertdoctorhospitallistMasters(List<ObjHospitalNamesList> SpecializationMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (SpecializationMastersDetailsSavetoDB != null && SpecializationMastersDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < SpecializationMastersDetailsSavetoDB.Count; i++)
                {
                    // A new table object for each item means only the two named fields are stored.
                    doctorhospitallistmaster titleMaster = new doctorhospitallistmaster();
                    titleMaster.HospitalID = SpecializationMastersDetailsSavetoDB.ToList()[i].HospitalID;
                    titleMaster.HospitalName = SpecializationMastersDetailsSavetoDB.ToList()[i].HospitalName;

                    try
                    {
                        // Each hospital commits on its own. A failure leaves the earlier hospitals
                        // stored.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is swallowed, and the next hospital is still tried.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }
        #endregion




        #region GroupUOMListMasters


        /// <summary>
        /// The unit group pick list starts with a "Select" entry that has id 0. Its ids are the
        /// values getUOMlistMastersfromDB filters on.
        /// </summary>
        public List<MasterDataModel> getGUOMlistMastersfromDB()
        {
            // Builds the unit group picker: groupofuomid becomes the id, groupofuomname the title.
            List<MasterDataModel> getGroupUOMlistmaster = new List<MasterDataModel>();
            List<guommasters> GroupUOMlistmasterlist = new List<guommasters>();
            // Reads every guommasters row. No filter is applied.
            GroupUOMlistmasterlist = ApiConstants._gbconnection.Table<guommasters>().ToList();
            MasterDataModel selectTitle = new MasterDataModel();
            selectTitle.id = 0;
            selectTitle.title = "Select";
            getGroupUOMlistmaster.Add(selectTitle);
            for (int i = 0; i < GroupUOMlistmasterlist.Count; i++)
            {
                // A fresh model for each group keeps the entries separate.
                selectTitle = new MasterDataModel();
                selectTitle.id = GroupUOMlistmasterlist[i].groupofuomid;
                selectTitle.title = GroupUOMlistmasterlist[i].groupofuomname;
                getGroupUOMlistmaster.Add(selectTitle);
            }
            return getGroupUOMlistmaster;
        }


        /// <summary>
        /// Marked async but contains no await, so the whole loop runs on the calling thread before
        /// the task completes.
        /// </summary>
        public async Task<bool> InsertGUOMlistMastersAsync(AllMastersModel GetGUOMMasterSavetoDB)
        {
            // The model must be non-null. A null or empty objGroupUOMMasterList returns false
            // without writing.
            bool savedorNot = false;
            if (GetGUOMMasterSavetoDB.objGroupUOMMasterList != null && GetGUOMMasterSavetoDB.objGroupUOMMasterList.Count > 0)
            {
                for (int i = 0; i < GetGUOMMasterSavetoDB.objGroupUOMMasterList.Count; i++)
                {
                    guommasters titleMaster = new guommasters();
                    // GroupOfUOMID lands in groupofuomid, the same key that each unit's
                    // groupofuomid must match for getUOMlistMastersfromDB to find it.
                    titleMaster.groupofuomid = GetGUOMMasterSavetoDB.objGroupUOMMasterList.ToList()[i].GroupOfUOMID;
                    titleMaster.groupofuomname = GetGUOMMasterSavetoDB.objGroupUOMMasterList.ToList()[i].GroupOfUOMName;

                    try
                    {
                        // Each group is inserted and committed by itself.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // A failed group is skipped silently, and the flag is the only record of
                        // it.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }


        #endregion GroupUOMListMasters



        #region UOMListMasters

        /// <summary>
        /// Returns only the units whose groupofuomid equals uid, with no placeholder entry. An
        /// unknown uid gives an empty list.
        /// </summary>
        public List<MasterDataModel> getUOMlistMastersfromDB(int uid)
        {

            // No placeholder is added, so index 0 is the first unit of the group, when there is
            // one.
            List<MasterDataModel> getUOMlistMastersfromDB = new List<MasterDataModel>();
            List<uommasters> getUOMlistMasters = new List<uommasters>();
            // The Where clause is turned into SQL by SQLite-net, so the filter runs in the
            // database, not on a loaded list. A uid of 0 matches only units stored with group 0.
            getUOMlistMasters = ApiConstants._gbconnection.Table<uommasters>().Where(x => x.groupofuomid.Equals(uid)).ToList();
            MasterDataModel DataModel = new MasterDataModel();
            for (int i = 0; i < getUOMlistMasters.Count; i++)
            {
                // Each matching unit gets its own model, with its id and name copied across.
                DataModel = new MasterDataModel();
                DataModel.id = getUOMlistMasters[i].unitsofmeasurementid;
                DataModel.title = getUOMlistMasters[i].unitsofmeasurementname;
                getUOMlistMastersfromDB.Add(DataModel);
            }
            return getUOMlistMastersfromDB;
        }


        /// <summary>
        /// Each unit keeps its groupofuomid so getUOMlistMastersfromDB can later filter units by
        /// group.
        /// </summary>
        public async Task<bool> InsertUOMlistMastersAsync(AllMastersModel GetUOMListMasterSavetoDB)
        {
            // The model must be non-null. With no await inside, the whole loop runs before the
            // returned task completes.
            bool savedorNot = false;
            if (GetUOMListMasterSavetoDB.objUOMMasterList != null && GetUOMListMasterSavetoDB.objUOMMasterList.Count > 0)
            {
                for (int i = 0; i < GetUOMListMasterSavetoDB.objUOMMasterList.Count; i++)
                {
                    uommasters titleMaster = new uommasters();
                    // Besides id and name, the unit's group, language type and refresh time are
                    // stored.
                    titleMaster.unitsofmeasurementid = GetUOMListMasterSavetoDB.objUOMMasterList.ToList()[i].UnitsOfMeasurementID;
                    titleMaster.unitsofmeasurementname = GetUOMListMasterSavetoDB.objUOMMasterList.ToList()[i].UnitsOfMeasurementName;
                    titleMaster.groupofuomid = GetUOMListMasterSavetoDB.objUOMMasterList.ToList()[i].GroupOfUOMID;
                    titleMaster.languagetype = GetUOMListMasterSavetoDB.objUOMMasterList.ToList()[i].LanguageType;
                    titleMaster.refreshdatetime = GetUOMListMasterSavetoDB.objUOMMasterList.ToList()[i].RefreshDateTime;

                    try
                    {
                        // Each unit commits by itself. A failure midway does not remove the units
                        // already inserted.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is dropped, and the loop continues with the next unit.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }


        #endregion UOMListMasters
        #region Allergy MasterListMasters
        /// <summary>
        /// The allergy pick list starts with a "Select" entry that has id 0.
        /// </summary>
        public List<MasterDataModel> getAllergylistMastersfromDB()
        {
            // Builds the allergy picker from allergyId and allergyname.
            List<MasterDataModel> getAllergyMaster = new List<MasterDataModel>();
            List<allergymaster> AllergyMasterlist = new List<allergymaster>();
            // Reads every allergymaster row with no filter, so every language type stored is
            // included.
            AllergyMasterlist = ApiConstants._gbconnection.Table<allergymaster>().ToList();
            MasterDataModel selectAllergy = new MasterDataModel();
            selectAllergy.id = 0;
            selectAllergy.title = "Select";
            getAllergyMaster.Add(selectAllergy);
            for (int i = 0; i < AllergyMasterlist.Count; i++)
            {
                // One model per allergy, so the entries do not share an object.
                selectAllergy = new MasterDataModel();
                selectAllergy.id = AllergyMasterlist[i].allergyId;
                selectAllergy.title = AllergyMasterlist[i].allergyname;
                getAllergyMaster.Add(selectAllergy);
            }
            return getAllergyMaster;
        }


        /// <summary>
        /// Saves the server's allergies with their language type and refresh time. The model must
        /// be non-null, and the method finishes synchronously before its task completes.
        /// </summary>
        public async Task<bool> InsertAllergylistMastersAsync(AllMastersModel GetAllergyListMasterSavetoDB)
        {
            bool savedorNot = false;
            if (GetAllergyListMasterSavetoDB.objAllergyMasterList != null && GetAllergyListMasterSavetoDB.objAllergyMasterList.Count > 0)
            {
                for (int i = 0; i < GetAllergyListMasterSavetoDB.objAllergyMasterList.Count; i++)
                {
                    allergymaster titleMaster = new allergymaster();
                    // AllergyId and AllergyName from the server map onto allergyId and
                    // allergyname.
                    titleMaster.allergyId = GetAllergyListMasterSavetoDB.objAllergyMasterList.ToList()[i].AllergyId;
                    titleMaster.allergyname = GetAllergyListMasterSavetoDB.objAllergyMasterList.ToList()[i].AllergyName;
                    titleMaster.languagetype = GetAllergyListMasterSavetoDB.objAllergyMasterList.ToList()[i].LanguageType;
                    titleMaster.refreshdatetime = GetAllergyListMasterSavetoDB.objAllergyMasterList.ToList()[i].RefreshDateTime;

                    try
                    {
                        // Each allergy is inserted on its own. Earlier rows stay stored if a later
                        // one fails.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // Failures are swallowed, and the next allergy is still tried.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }
        #endregion Allergy MasterListMasters

        #region Severity MasterListMasters
        /// <summary>
        /// The severity pick list starts with a "Select" entry that has id 0.
        /// </summary>
        public List<MasterDataModel> getSeveritylistMastersfromDB()
        {
            // Builds the severity picker from severityid and severityname.
            List<MasterDataModel> getSeverityMaster = new List<MasterDataModel>();
            List<severitymaster> SeverityMasterlist = new List<severitymaster>();
            // Reads the whole severitymaster table, all language types included.
            SeverityMasterlist = ApiConstants._gbconnection.Table<severitymaster>().ToList();
            MasterDataModel selectSeverity = new MasterDataModel();
            selectSeverity.id = 0;
            selectSeverity.title = "Select";
            getSeverityMaster.Add(selectSeverity);
            for (int i = 0; i < SeverityMasterlist.Count; i++)
            {
                // A separate model per row keeps each entry's values apart.
                selectSeverity = new MasterDataModel();
                selectSeverity.id = SeverityMasterlist[i].severityid;
                selectSeverity.title = SeverityMasterlist[i].severityname;
                getSeverityMaster.Add(selectSeverity);
            }
            return getSeverityMaster;
        }


        /// <summary>
        /// Saves severities with language type and refresh time. It runs synchronously, needs a
        /// non-null model, and returns the result of the last entry.
        /// </summary>
        public async Task<bool> InsertSeveritylistMastersAsync(AllMastersModel GetSeverityListMasterSavetoDB)
        {
            bool savedorNot = false;
            if (GetSeverityListMasterSavetoDB.objSeverityMasterList != null && GetSeverityListMasterSavetoDB.objSeverityMasterList.Count > 0)
            {
                for (int i = 0; i < GetSeverityListMasterSavetoDB.objSeverityMasterList.Count; i++)
                {
                    severitymaster titleMaster = new severitymaster();
                    // SeverityId and SeverityName go into severityid and severityname, which
                    // getSeveritylistMastersfromDB reads.
                    titleMaster.severityid = GetSeverityListMasterSavetoDB.objSeverityMasterList.ToList()[i].SeverityId;
                    titleMaster.severityname = GetSeverityListMasterSavetoDB.objSeverityMasterList.ToList()[i].SeverityName;
                    titleMaster.languagetype = GetSeverityListMasterSavetoDB.objSeverityMasterList.ToList()[i].LanguageType;
                    titleMaster.refreshdatetime = GetSeverityListMasterSavetoDB.objSeverityMasterList.ToList()[i].RefreshDateTime;

                    try
                    {
                        // Each severity commits by itself.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The error is discarded, and a later success can turn the flag back to
                        // true.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }
        #endregion Severity MasterListMasters



        #region ReportType MasterListMasters
        /// <summary>
        /// The report type pick list starts with a "Select Report Type" entry that has id 0.
        /// </summary>
        public List<MasterDataModel> getReportTypeMastersfromDB()
        {
            // Maps ReportTypeID to id and ReportTypeName to title. ReportDescription is not used
            // in the picker.
            List<MasterDataModel> getReportType = new List<MasterDataModel>();
            List<reporttypemaster> reportTypelist = new List<reporttypemaster>();
            // Reads every reporttypemaster row in SQLite's order.
            reportTypelist = ApiConstants._gbconnection.Table<reporttypemaster>().ToList();
            MasterDataModel selectReporttype = new MasterDataModel();
            selectReporttype.id = 0;
            selectReporttype.title = "Select Report Type";
            getReportType.Add(selectReporttype);
            for (int i = 0; i < reportTypelist.Count; i++)
            {
                // One fresh model per report type.
                selectReporttype = new MasterDataModel();
                selectReporttype.id = reportTypelist[i].ReportTypeID;
                selectReporttype.title = reportTypelist[i].ReportTypeName;
                getReportType.Add(selectReporttype);
            }
            return getReportType;
        }



        /// <summary>
        /// Stores report types from table objects, copying id, name, description and refresh time.
        /// Null or empty input returns false.
        /// </summary>
        public bool InsertReportTypeMasterslist(List<reporttypemaster> GetReportTypeMasterSavetoDB)
        {
            bool savedorNot = false;
            if (GetReportTypeMasterSavetoDB != null && GetReportTypeMasterSavetoDB.Count > 0)
            {
                for (int i = 0; i < GetReportTypeMasterSavetoDB.Count; i++)
                {
                    reporttypemaster titleMaster = new reporttypemaster();
                    // Copying into a new object keeps the caller's list unchanged by Insert.
                    titleMaster.ReportTypeID = GetReportTypeMasterSavetoDB.ToList()[i].ReportTypeID;
                    titleMaster.ReportTypeName = GetReportTypeMasterSavetoDB.ToList()[i].ReportTypeName;
                    titleMaster.ReportDescription = GetReportTypeMasterSavetoDB.ToList()[i].ReportDescription;
                    titleMaster.refreshdatetime = GetReportTypeMasterSavetoDB.ToList()[i].refreshdatetime;
                    try
                    {
                        // Each report type commits on its own, with no transaction.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is dropped, and the loop goes on.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        #endregion


        #region Reporttestmaster MasterListMasters

        /// <summary>
        /// The test list reuses the "Select Report Type" placeholder text, with id 0.
        /// </summary>
        public List<MasterDataModel> getReportTestMastersfromDB()
        {
            // Maps TestID to id and TestName to title. TestDescription is left out of the picker.
            List<MasterDataModel> getReporttestmaster = new List<MasterDataModel>();
            List<reporttestmaster> getReporttestmasterList = new List<reporttestmaster>();
            // Reads every reporttestmaster row, including rows written by
            // InsertReportTestMasterslistAsync.
            getReporttestmasterList = ApiConstants._gbconnection.Table<reporttestmaster>().ToList();
            MasterDataModel selectReporttestmaster = new MasterDataModel();
            selectReporttestmaster.id = 0;
            selectReporttestmaster.title = "Select Report Type";
            getReporttestmaster.Add(selectReporttestmaster);
            for (int i = 0; i < getReporttestmasterList.Count; i++)
            {
                // A new model for each test, so entries stay independent.
                selectReporttestmaster = new MasterDataModel();
                selectReporttestmaster.id = getReporttestmasterList[i].TestID;
                selectReporttestmaster.title = getReporttestmasterList[i].TestName;
                getReporttestmaster.Add(selectReporttestmaster);
            }
            return getReporttestmaster;
        }



        /// <summary>
        /// Stores test rows from table objects, copying id, name, description and refresh time.
        /// Null or empty input returns false.
        /// </summary>
        public bool InsertReportTestMasterslist(List<reporttestmaster> GetReportTestMasterSavetoDB)
        {
            bool savedorNot = false;
            if (GetReportTestMasterSavetoDB != null && GetReportTestMasterSavetoDB.Count > 0)
            {
                for (int i = 0; i < GetReportTestMasterSavetoDB.Count; i++)
                {
                    reporttestmaster titleMaster = new reporttestmaster();
                    // The caller's objects are copied field by field, so Insert never receives
                    // them.
                    titleMaster.TestID = GetReportTestMasterSavetoDB.ToList()[i].TestID;
                    titleMaster.TestName = GetReportTestMasterSavetoDB.ToList()[i].TestName;
                    titleMaster.TestDescription = GetReportTestMasterSavetoDB.ToList()[i].TestDescription;
                    titleMaster.refreshdatetime = GetReportTestMasterSavetoDB.ToList()[i].refreshdatetime;
                    try
                    {
                        // Each test is committed by itself.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // A failing test is skipped, and the remaining tests are still tried.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        #endregion Reporttestmaster Lists


        #region Diagnosticcenters MasterListMasters

        /// <summary>
        /// The diagnostic center pick list starts with a "Select Diagnostic Center" entry that has
        /// id 0.
        /// </summary>
        public List<MasterDataModel> getDiagnosticMastersfromDB()
        {
            // Maps DiagnosticCenterID to id and DiagnosticCenterName to title.
            List<MasterDataModel> getDiagnosticcenters = new List<MasterDataModel>();
            List<diagnosticmaster> getDiagnosticcenterslist = new List<diagnosticmaster>();
            // Reads every diagnosticmaster row, from either diagnostic insert method.
            getDiagnosticcenterslist = ApiConstants._gbconnection.Table<diagnosticmaster>().ToList();
            MasterDataModel selectdiagnosticcenters = new MasterDataModel();
            selectdiagnosticcenters.id = 0;
            selectdiagnosticcenters.title = "Select Diagnostic Center";
            getDiagnosticcenters.Add(selectdiagnosticcenters);
            for (int i = 0; i < getDiagnosticcenterslist.Count; i++)
            {
                // One model per center.
                selectdiagnosticcenters = new MasterDataModel();
                selectdiagnosticcenters.id = getDiagnosticcenterslist[i].DiagnosticCenterID;
                selectdiagnosticcenters.title = getDiagnosticcenterslist[i].DiagnosticCenterName;
                getDiagnosticcenters.Add(selectdiagnosticcenters);
            }
            return getDiagnosticcenters;
        }



        /// <summary>
        /// Stores diagnostic centers from table objects, copying id, name and refresh time. Null or
        /// empty input returns false.
        /// </summary>
        public bool InsertDiagnosticMasterslist(List<diagnosticmaster> GetDiagnosticmasterSavetoDB)
        {
            bool savedorNot = false;
            if (GetDiagnosticmasterSavetoDB != null && GetDiagnosticmasterSavetoDB.Count > 0)
            {
                for (int i = 0; i < GetDiagnosticmasterSavetoDB.Count; i++)
                {
                    diagnosticmaster titleMaster = new diagnosticmaster();
                    // Only these three fields are carried over into the new row.
                    titleMaster.DiagnosticCenterID = GetDiagnosticmasterSavetoDB.ToList()[i].DiagnosticCenterID;
                    titleMaster.DiagnosticCenterName = GetDiagnosticmasterSavetoDB.ToList()[i].DiagnosticCenterName;
                    titleMaster.refreshdatetime = GetDiagnosticmasterSavetoDB.ToList()[i].refreshdatetime;
                    try
                    {
                        // Each center commits on its own. A failure does not undo earlier centers.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is discarded, and the loop moves to the next center.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        #endregion Diagnosticcenters Lists




        #region Consumptionmaster Lists

        /// <summary>
        /// The consumption pick list starts with a "Select" entry that has id 0.
        /// </summary>
        public List<MasterDataModel> getConsumptionListMastersfromDB()
        {
            // Maps consumptionId to id and consumptionname to title.
            List<MasterDataModel> getConsumptionmaster = new List<MasterDataModel>();
            List<ConsumptionMaster> getConsumptionmasterlist = new List<ConsumptionMaster>();
            // Reads the whole ConsumptionMaster table, every language type included.
            getConsumptionmasterlist = ApiConstants._gbconnection.Table<ConsumptionMaster>().ToList();
            MasterDataModel selectConsumptionmaster = new MasterDataModel();
            selectConsumptionmaster.id = 0;
            selectConsumptionmaster.title = "Select";
            getConsumptionmaster.Add(selectConsumptionmaster);
            for (int i = 0; i < getConsumptionmasterlist.Count; i++)
            {
                // Each row gets its own model object.
                selectConsumptionmaster = new MasterDataModel();
                selectConsumptionmaster.id = getConsumptionmasterlist[i].consumptionId;
                selectConsumptionmaster.title = getConsumptionmasterlist[i].consumptionname;
                getConsumptionmaster.Add(selectConsumptionmaster);
            }
            return getConsumptionmaster;
        }

        /// <summary>
        /// Saves the server's consumption list with language type and refresh time. The model must
        /// be non-null, and with no await the loop finishes before the task is returned.
        /// </summary>
        public async Task<bool> InsertConsumptionMasterslistAsync(AllMastersModel GetConsumptionmasterSavetoDB)
        {
            bool savedorNot = false;
            if (GetConsumptionmasterSavetoDB.objConsumptionMasterList != null && GetConsumptionmasterSavetoDB.objConsumptionMasterList.Count > 0)
            {
                for (int i = 0; i < GetConsumptionmasterSavetoDB.objConsumptionMasterList.Count; i++)
                {
                    ConsumptionMaster titleMaster = new ConsumptionMaster();
                    // ConsumptionID and ConsumptionName map onto consumptionId and
                    // consumptionname, the fields getConsumptionListMastersfromDB reads.
                    titleMaster.consumptionId = GetConsumptionmasterSavetoDB.objConsumptionMasterList.ToList()[i].ConsumptionID;
                    titleMaster.consumptionname = GetConsumptionmasterSavetoDB.objConsumptionMasterList.ToList()[i].ConsumptionName;
                    titleMaster.languageType = GetConsumptionmasterSavetoDB.objConsumptionMasterList.ToList()[i].LanguageType;
                    titleMaster.RefreshDateTime = GetConsumptionmasterSavetoDB.objConsumptionMasterList.ToList()[i].RefreshDateTime;

                    try
                    {
                        // Each entry commits on its own.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // Errors are swallowed per entry, and the last entry decides the result.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        #endregion Consumption MasterListMasters


        #region Rxtimings Lists


        /// <summary>
        /// Lists dose timings in table order, using RxTimingName as the display text.
        /// </summary>
        public List<MasterDataModel> GetRxtypeInfoDetails()
        {
            List<MasterDataModel> getRxmaster = new List<MasterDataModel>();
            List<rxtimingsmaster> getrxmasterlist = new List<rxtimingsmaster>();
            getrxmasterlist = ApiConstants._gbconnection.Table<rxtimingsmaster>().ToList();
            MasterDataModel selecttypesmaster = new MasterDataModel();
            selecttypesmaster.id = 0;
            // A "Select" entry with id 0 comes first, so the stored timings start at index 1.
            selecttypesmaster.title = "Select";
            getRxmaster.Add(selecttypesmaster);
            for (int i = 0; i < getrxmasterlist.Count; i++)
            {
                selecttypesmaster = new MasterDataModel();
                // RxTimingId becomes the entry id, which is the key GetRxTimingsById and
                // SelectIdbyRxTimingId look up.
                selecttypesmaster.id = getrxmasterlist[i].RxTimingId;
                selecttypesmaster.title = getrxmasterlist[i].RxTimingName;
                getRxmaster.Add(selecttypesmaster);
            }
            return getRxmaster;
        }





        /// <summary>
        /// A list is returned even though an id is expected to match at most one row. No match
        /// gives an empty list.
        /// </summary>
        public static List<rxtimingsmaster> GetRxTimingsById(int ID)
        {
            List<rxtimingsmaster> GetRxmaster = new List<rxtimingsmaster>();
            List<rxtimingsmaster> getrxmasterlist = new List<rxtimingsmaster>();
            // The filter runs as SQL. An id of 0 matches only rows stored with RxTimingId 0, and
            // the placeholder row from GetRxtypeInfoDetails is never stored.
            getrxmasterlist = ApiConstants._gbconnection.Table<rxtimingsmaster>().Where(x => x.RxTimingId.Equals(ID)).ToList();
            return getrxmasterlist;
        }

        /// <summary>
        /// Matches RxMasterTime exactly as stored, which is the server's raw time string, not the
        /// 12-hour Time column.
        /// </summary>
        public static List<rxtimingsmaster> GetRxTimingsByTime(string Time)
        {
            List<rxtimingsmaster> GetRxmaster = new List<rxtimingsmaster>();
            List<rxtimingsmaster> getrxmasterlist = new List<rxtimingsmaster>();
            // A null Time makes the comparison look for rows whose RxMasterTime equals null.
            // Otherwise the match is an exact string comparison.
            getrxmasterlist = ApiConstants._gbconnection.Table<rxtimingsmaster>().Where(x => x.RxMasterTime.Equals(Time)).ToList();
            return getrxmasterlist;
        }


        /// <summary>
        /// Matches RxTimingName exactly, so case and spacing must agree with the stored name.
        /// </summary>
        public static List<rxtimingsmaster> GetRxTimingsByTimeName(string TimeName)
        {
            List<rxtimingsmaster> GetRxmaster = new List<rxtimingsmaster>();
            List<rxtimingsmaster> getrxmasterlist = new List<rxtimingsmaster>();
            // Exact match on RxTimingName. "Custom" entries are never stored by
            // InsertRxTimingsMasterListAsync, so that name finds nothing here.
            getrxmasterlist = ApiConstants._gbconnection.Table<rxtimingsmaster>().Where(x => x.RxTimingName.Equals(TimeName)).ToList();
            return getrxmasterlist;
        }



        /// <summary>
        /// Looks up a user's timing by its own userRxTimingsID, not by the RxTimingID it refers to.
        /// </summary>
        public static List<userRxtimingslist> GetUserRxTimingsById(int ID)
        {
            List<userRxtimingslist> getrxmaster = new List<userRxtimingslist>();
            List<userRxtimingslist> getrxmasterlist = new List<userRxtimingslist>();
            // userRxTimingsID is the key InsertUserRxTimingsListAsync copies from the server's
            // UserRxTimingsID.
            getrxmasterlist = ApiConstants._gbconnection.Table<userRxtimingslist>().Where(x => x.userRxTimingsID.Equals(ID)).ToList();
            return getrxmasterlist;
        }


        /// <summary>
        /// Runs the same query as GetRxTimingsById. GetRxtypeInfoDetails_V1 calls it to test
        /// whether a master row still exists before deleting it.
        /// </summary>
        public static List<rxtimingsmaster> SelectIdbyRxTimingId(int ID)
        {
            List<rxtimingsmaster> GetRxmaster = new List<rxtimingsmaster>();
            List<rxtimingsmaster> getrxmasterlist = new List<rxtimingsmaster>();
            // An empty list means no master timing has that RxTimingId.
            getrxmasterlist = ApiConstants._gbconnection.Table<rxtimingsmaster>().Where(x => x.RxTimingId.Equals(ID)).ToList();
            return getrxmasterlist;
        }




        /// <summary>
        /// All rows, in table order.
        /// </summary>
        public static List<rxtimingsmaster> GetRxMastersListFromDB()
        {
            // Reads every master timing with no filter or ordering, skipping the pick list
            // mapping.
            List<rxtimingsmaster> getrxmasterlist = new List<rxtimingsmaster>();
            // An empty table gives an empty list, not null.
            getrxmasterlist = ApiConstants._gbconnection.Table<rxtimingsmaster>().ToList();
            return getrxmasterlist;
        }

        /// <summary>
        /// Deletes from rxtimingsmaster every master timing that some user timing refers to through
        /// RxTimingID, then returns the remaining master rows sorted by RxMasterTime. The deletion
        /// is permanent, so later reads of the master table, including GetRxtypeInfoDetails and the
        /// lookups above, no longer see those rows.
        /// </summary>
        public static List<rxtimingsmaster> GetRxtypeInfoDetails_V1()
        {
            List<rxtimingsmaster> getrxmaster = new List<rxtimingsmaster>();
            List<rxtimingsmaster> getrxmasterlist = new List<rxtimingsmaster>();
            getrxmasterlist = JalriVikDBServices.GetRxMastersListFromDB();

            List<userRxtimingslist> myRxTimingsList = new List<userRxtimingslist>();
            // Loads every user timing. Each one's RxTimingID names a master row to remove.
            myRxTimingsList = ApiConstants._gbconnection.Table<userRxtimingslist>().ToList();

            // With no user timings, nothing is deleted and the else branch only reads the sorted
            // master list.
            if (myRxTimingsList.Count > 0)
            {
                for (int i = 0; i < myRxTimingsList.Count; i++)
                {
                    try
                    {
                        // Checks that the master row exists first. A second user timing with the
                        // same RxTimingID then finds it gone and only re-reads the list.
                        if (JalriVikDBServices.SelectIdbyRxTimingId(myRxTimingsList[i].RxTimingID).Count > 0)
                        {
                            // Raw SQL with a ? parameter deletes every master row with that
                            // RxTimingId, not just the first one.
                            ApiConstants._gbconnection.Execute("delete from rxtimingsmaster where RxTimingId = ?", myRxTimingsList[i].RxTimingID);
                            // The sorted list is re-read after each user timing, so the value
                            // returned is the one read on the last pass.
                            getrxmaster = ApiConstants._gbconnection.Table<rxtimingsmaster>().OrderBy(a => a.RxMasterTime).ToList();
                        }
                        else
                        {
                            getrxmaster = ApiConstants._gbconnection.Table<rxtimingsmaster>().OrderBy(a => a.RxMasterTime).ToList();
                        }
                    }
                    catch (Exception a)
                    {
                        // An exception in one pass is dropped, and the loop moves on. If the last
                        // pass throws, the previous pass's list is returned, or an empty list if
                        // every pass threw.
                        Convert.ToString(a);
                    }
                }
            }
            else
            {
                // The sort compares RxMasterTime as text, so clock order holds only when every
                // value has the same zero-padded form, for example "07:00" before "19:30".
                getrxmaster = ApiConstants._gbconnection.Table<rxtimingsmaster>().OrderBy(a => a.RxMasterTime).ToList();
            }
            return getrxmaster;
        }


        /// <summary>
        /// Sorted by the raw userRxTime string. This gives time order only while every value uses
        /// the same zero-padded 24-hour form, for example "08:00" before "13:30".
        /// </summary>
        public static List<userRxtimingslist> GetUserRxInfoDetails_V1()
        {
            List<userRxtimingslist> getrxmaster = new List<userRxtimingslist>();
            List<userRxtimingslist> getrxmasterlist = new List<userRxtimingslist>();
            // The sort is done by SQLite as an ORDER BY on the userRxTime column.
            getrxmasterlist = ApiConstants._gbconnection.Table<userRxtimingslist>().OrderBy(a => a.userRxTime).ToList();

            return getrxmasterlist;
        }


        /// <summary>
        /// Matches userRxTime as stored, which is the raw server value, not the formatted Time
        /// column.
        /// </summary>
        public static List<userRxtimingslist> GetUserRxInfoDetailsBYTime(string Time)
        {
            List<userRxtimingslist> getrxmaster = new List<userRxtimingslist>();
            List<userRxtimingslist> getrxmasterlist = new List<userRxtimingslist>();
            // Exact match on the raw userRxTime value. A string that differs only in format, such
            // as "8:00" against "08:00", does not match.
            getrxmasterlist = ApiConstants._gbconnection.Table<userRxtimingslist>().Where(x => x.userRxTime.Equals(Time)).ToList();
            return getrxmasterlist;
        }


        /// <summary>
        /// Returns the user timings whose userRxTimingName equals TimeName exactly. A name with no
        /// match gives an empty list.
        /// </summary>
        public static List<userRxtimingslist> GetUserRxInfoDetailsBYTimeName(string TimeName)
        {
            List<userRxtimingslist> getrxmaster = new List<userRxtimingslist>();
            List<userRxtimingslist> getrxmasterlist = new List<userRxtimingslist>();
            // The comparison runs in SQLite, where text equality is case-sensitive by default, so
            // "Morning" and "morning" differ.
            getrxmasterlist = ApiConstants._gbconnection.Table<userRxtimingslist>().Where(x => x.userRxTimingName.Equals(TimeName)).ToList();
            return getrxmasterlist;
        }


        #endregion


        #region MedicineMasters

        /// <summary>
        /// The medicine type pick list starts with a "Select" entry that has id 0. Its ids are the
        /// values getUOMfrommedicineType and GetPowerUOMmasterDetailsbyId filter on.
        /// </summary>
        public List<MasterDataModel> GettypeofmedicineDetails()
        {
            // Maps RxTypeId to id and RxTypeName to title.
            List<MasterDataModel> getRxmaster = new List<MasterDataModel>();
            List<typeofmedicine> getrxmasterlist = new List<typeofmedicine>();
            // Reads every typeofmedicine row in SQLite's order.
            getrxmasterlist = ApiConstants._gbconnection.Table<typeofmedicine>().ToList();
            MasterDataModel selecttypesmaster = new MasterDataModel();
            selecttypesmaster.id = 0;
            selecttypesmaster.title = "Select";
            getRxmaster.Add(selecttypesmaster);
            for (int i = 0; i < getrxmasterlist.Count; i++)
            {
                // One model per medicine type.
                selecttypesmaster = new MasterDataModel();
                selecttypesmaster.id = getrxmasterlist[i].RxTypeId;
                selecttypesmaster.title = getrxmasterlist[i].RxTypeName;
                getRxmaster.Add(selecttypesmaster);
            }
            return getRxmaster;
        }







        /// <summary>
        /// The frequency pick list starts with a "Select" entry that has id 0.
        /// </summary>
        public List<MasterDataModel> GetmedicinefrequencymasterDetails()
        {
            // Maps MedicineFrequencyId to id and MedicineFrequencyName to title.
            List<MasterDataModel> getRxmaster = new List<MasterDataModel>();
            List<medicinefrequencymaster> getrxmasterlist = new List<medicinefrequencymaster>();
            // Reads the whole medicinefrequencymaster table.
            getrxmasterlist = ApiConstants._gbconnection.Table<medicinefrequencymaster>().ToList();
            MasterDataModel selecttypesmaster = new MasterDataModel();
            selecttypesmaster.id = 0;
            selecttypesmaster.title = "Select";
            getRxmaster.Add(selecttypesmaster);
            for (int i = 0; i < getrxmasterlist.Count; i++)
            {
                // A new model for each row keeps the entries separate.
                selecttypesmaster = new MasterDataModel();
                selecttypesmaster.id = getrxmasterlist[i].MedicineFrequencyId;
                selecttypesmaster.title = getrxmasterlist[i].MedicineFrequencyName;
                getRxmaster.Add(selecttypesmaster);
            }
            return getRxmaster;
        }



        /// <summary>
        /// Lists every dosage unit regardless of medicine type. Use getUOMfrommedicineType for the
        /// filtered list.
        /// </summary>
        public List<MasterDataModel> GetdosageuommastersDetails()
        {
            // Maps DosageuomId to id and DosageuomName to title. RxtypeId is read but not used for
            // filtering here.
            List<MasterDataModel> getRxmaster = new List<MasterDataModel>();
            List<dosageuommasters> getrxmasterlist = new List<dosageuommasters>();
            // Reads every dosage unit, across all medicine types.
            getrxmasterlist = ApiConstants._gbconnection.Table<dosageuommasters>().ToList();
            MasterDataModel selecttypesmaster = new MasterDataModel();
            selecttypesmaster.id = 0;
            selecttypesmaster.title = "Select";
            getRxmaster.Add(selecttypesmaster);
            for (int i = 0; i < getrxmasterlist.Count; i++)
            {
                // A fresh model for each dosage unit.
                selecttypesmaster = new MasterDataModel();
                selecttypesmaster.id = getrxmasterlist[i].DosageuomId;
                selecttypesmaster.title = getrxmasterlist[i].DosageuomName;
                getRxmaster.Add(selecttypesmaster);
            }
            return getRxmaster;
        }

        #endregion


        #region Rxtimings Lists

        /// <summary>
        /// Stores the master dose timings. An entry named exactly "Custom" is never stored; it is
        /// skipped before any field is read, and the match is case-sensitive. A skipped entry
        /// leaves the result unchanged.
        /// </summary>
        public async Task<bool> InsertRxTimingsMasterListAsync(AllMastersModel RxTimingsMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            // The model must be non-null. A null or empty objRxTimingsMasterList returns false
            // with nothing written.
            if (RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList != null && RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList.Count > 0)
            {
                for (int i = 0; i < RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList.Count; i++)
                {
                    rxtimingsmaster titleMaster = new rxtimingsmaster();
                    // Each pass first reads the name to decide whether to skip the entry. An
                    // object is created even for a skipped entry but is never used.
                    if (RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList.ToList()[i].RxTimingName != "Custom")
                    {
                        // The id is written to both RxTimingIdP and RxTimingId, so both columns
                        // hold the server id.
                        titleMaster.RxTimingIdP = RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList.ToList()[i].RxTimingId;
                        titleMaster.RxTimingId = RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList.ToList()[i].RxTimingId;
                        titleMaster.RxTimingName = RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList.ToList()[i].RxTimingName;
                        titleMaster.RxMasterTime = RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList.ToList()[i].RxMasterTime;
                        titleMaster.RxTimingSymbol = RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList.ToList()[i].RxTimingSymbol;
                        // MasterType is always "Custom" or "System", taken from the server's
                        // IsCustom flag.
                        if (RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList.ToList()[i].IsCustom)
                        {
                            titleMaster.MasterType = "Custom";
                        }
                        else
                        {
                            titleMaster.MasterType = "System";
                        }
                        try
                        {
                            string timeStr = "";
                            string timeLocal = "";
                            // TimeSpan.Parse throws on text it cannot read, for example "" or
                            // "25:00". The catch then leaves Time unset, and the row is still
                            // inserted with only its raw RxMasterTime.
                            TimeSpan tspan = TimeSpan.Parse(RxTimingsMastersDetailsSavetoDB.objRxTimingsMasterList.ToList()[i].RxMasterTime);
                            // Hours drops any day part, so "1.02:30" is shown as "02:30 AM".
                            int totalHours = tspan.Hours;
                            // Minutes ignores seconds and any day part. "08:45:30" gives 45.
                            int Minutes = tspan.Minutes;
                            String PMAM = "AM";
                            // Hour 0 becomes 12 AM, hour 12 stays 12 but becomes PM, and hours 13
                            // to 23 lose 12 and become PM. For example, "00:15" gives "12:15 AM",
                            // "12:00" gives "12:00 PM", and "18:05" gives "06:05 PM".
                            if (totalHours == 0)
                            {
                                // Midnight's hour 0 becomes 12, while PMAM stays at "AM".
                                totalHours += 12;
                            }
                            else if (totalHours == 12)
                            {
                                PMAM = "PM";
                            }
                            else if (totalHours > 12)
                            {
                                totalHours -= 12;
                                PMAM = "PM";
                            }
                            // Both parts are padded to two digits, so 9:5 is shown as "09:05 AM".
                            // Seconds are dropped.
                            timeLocal = String.Format("{0}:{1} {2}", totalHours.ToString().PadLeft(2, '0'), Minutes.ToString().PadLeft(2, '0'), PMAM);
                            timeStr += timeLocal;
                            titleMaster.Time = timeStr;
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        try
                        {
                            // The insert sits in its own try, so a parse failure above cannot stop
                            // it, and a failed insert still lets later entries run.
                            ApiConstants._gbconnection.Insert(titleMaster);
                            savedorNot = true;
                        }
                        catch (Exception ex)
                        {
                            savedorNot = false;
                        }
                    }
                }
            }
            // A list holding only "Custom" entries returns false with nothing written, the same as
            // an empty list.
            return savedorNot;

        }



        /// <summary>
        /// Stores the user's own dose timings with the same 12-hour Time column and Custom/System
        /// MasterType as the master timings. Unlike the master list, entries named "Custom" are
        /// kept here.
        /// </summary>
        public async Task<bool> InsertUserRxTimingsListAsync(GetMyMedicinesPrescriptionListModel UserRxTimingsDetailsSavetoDB)
        {
            // The model must be non-null. A null or empty objUserRxTimingsList returns false with
            // nothing written.
            bool savedorNot = false;
            if (UserRxTimingsDetailsSavetoDB.objUserRxTimingsList != null && UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.Count > 0)
            {
                for (int i = 0; i < UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.Count; i++)
                {
                    userRxtimingslist titleMaster = new userRxtimingslist();
                    // userRxTimingsID is the user's own record key. RxTimingID points at the
                    // master timing this entry is based on, and GetRxtypeInfoDetails_V1 later uses
                    // it to drop that master timing.
                    titleMaster.userRxTimingsID = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTimingsID;
                    titleMaster.userID = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserID;
                    titleMaster.RxTimingID = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].RxTimingID;
                    // The raw server time is kept in userRxTime, the value
                    // GetUserRxInfoDetailsBYTime and the time sort use.
                    titleMaster.userRxTime = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTiming;
                    titleMaster.userRxTimingName = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTimingName;
                    titleMaster.UpdatedBy = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UpdatedBy;
                    titleMaster.CreatedBy = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].CreatedBy;
                    titleMaster.RefreshDateTime = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].RefreshDateTime;
                    titleMaster.LanguageType = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].LanguageType;


                    try
                    {
                        string timeStr = "";
                        string timeLocal = "";
                        // Uses the same 12-hour conversion as the master timings: "21:40" is
                        // stored in Time as "09:40 PM" and "00:05" as "12:05 AM".
                        TimeSpan tspan = TimeSpan.Parse(UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTiming);
                        int totalHours = tspan.Hours;
                        int Minutes = tspan.Minutes;
                        String PMAM = "AM";
                        if (totalHours == 0)
                        {
                            totalHours += 12;
                        }
                        else if (totalHours == 12)
                        {
                            PMAM = "PM";
                        }
                        else if (totalHours > 12)
                        {
                            totalHours -= 12;
                            PMAM = "PM";
                        }
                        timeLocal = String.Format("{0}:{1} {2}", totalHours.ToString().PadLeft(2, '0'), Minutes.ToString().PadLeft(2, '0'), PMAM);
                        timeStr += timeLocal;
                        titleMaster.Time = timeStr;
                    }
                    catch (Exception ex)
                    {
                        // A time that TimeSpan.Parse rejects leaves Time unset, but the row is
                        // still inserted with its raw userRxTime.
                        ex.Message.ToString();
                    }

                    // MasterType is set after the time step, so it is filled even when parsing
                    // fails.
                    if (UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].IsCustom)
                    {
                        titleMaster.MasterType = "Custom";
                    }
                    else
                    {
                        titleMaster.MasterType = "System";
                    }

                    try
                    {
                        // Each user timing commits by itself. A repeated userRxTimingsID, if that
                        // is the table's key, throws and is caught below.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The error is dropped, and later timings still run.
                        savedorNot = false;
                    }

                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Rewrites every field of each row, matched by its primary key, including a freshly
        /// formatted Time. A row whose time cannot be parsed is updated with Time left unset.
        /// </summary>
        public async Task<bool> UpdateUserRxTimingsListAsync(GetMyMedicinesPrescriptionListModel UserRxTimingsDetailsSavetoDB)
        {
            // The model must be non-null. Null or empty objUserRxTimingsList returns false without
            // touching the table.
            bool savedorNot = false;
            if (UserRxTimingsDetailsSavetoDB.objUserRxTimingsList != null && UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.Count > 0)
            {
                for (int i = 0; i < UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.Count; i++)
                {
                    userRxtimingslist titleMaster = new userRxtimingslist();
                    // userRxTimingsID selects the stored row. An id with no stored row updates
                    // nothing and does not add a row.
                    titleMaster.userRxTimingsID = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTimingsID;
                    titleMaster.userID = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserID;
                    titleMaster.RxTimingID = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].RxTimingID;
                    titleMaster.userRxTime = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTiming;
                    titleMaster.userRxTimingName = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTimingName;
                    titleMaster.UpdatedBy = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UpdatedBy;
                    titleMaster.CreatedBy = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].CreatedBy;
                    titleMaster.RefreshDateTime = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].RefreshDateTime;
                    titleMaster.LanguageType = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].LanguageType;
                    // MasterType is set before the time step here, the reverse of the insert. Both
                    // orders give the same row.
                    if (UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].IsCustom)
                    {
                        titleMaster.MasterType = "Custom";
                    }
                    else
                    {
                        titleMaster.MasterType = "System";
                    }
                    try
                    {
                        string timeStr = "";
                        string timeLocal = "";
                        // Same conversion as the insert: "12:30" becomes "12:30 PM" and "13:05"
                        // becomes "01:05 PM".
                        TimeSpan tspan = TimeSpan.Parse(UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTiming);
                        int totalHours = tspan.Hours;
                        int Minutes = tspan.Minutes;
                        String PMAM = "AM";
                        if (totalHours == 0)
                        {
                            totalHours += 12;
                        }
                        else if (totalHours == 12)
                        {
                            PMAM = "PM";
                        }
                        else if (totalHours > 12)
                        {
                            totalHours -= 12;
                            PMAM = "PM";
                        }
                        timeLocal = String.Format("{0}:{1} {2}", totalHours.ToString().PadLeft(2, '0'), Minutes.ToString().PadLeft(2, '0'), PMAM);
                        timeStr += timeLocal;
                        titleMaster.Time = timeStr;
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                    try
                    {
                        // Update writes every column of the new object, so all copied fields and
                        // MasterType replace the stored ones.
                        ApiConstants._gbconnection.Update(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // This catch takes any Exception, unlike the list-based updates that catch
                        // only SQLiteException.
                        savedorNot = false;
                    }

                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Static copy of InsertUserRxTimingsListAsync with the same rules, for callers without an
        /// instance.
        /// </summary>
        public static async Task<bool> InsertUserRxTimingsListAsyncStatic(GetMyMedicinesPrescriptionListModel UserRxTimingsDetailsSavetoDB)
        {
            // The model must be non-null. With no await inside, the loop finishes before the task
            // is returned.
            bool savedorNot = false;
            if (UserRxTimingsDetailsSavetoDB.objUserRxTimingsList != null && UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.Count > 0)
            {
                for (int i = 0; i < UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.Count; i++)
                {
                    userRxtimingslist titleMaster = new userRxtimingslist();
                    // The same fields as the instance version are copied, in the same order, so
                    // both produce identical rows.
                    titleMaster.userRxTimingsID = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTimingsID;
                    titleMaster.userID = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserID;
                    titleMaster.RxTimingID = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].RxTimingID;
                    titleMaster.userRxTime = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTiming;
                    titleMaster.userRxTimingName = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTimingName;
                    titleMaster.UpdatedBy = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UpdatedBy;
                    titleMaster.CreatedBy = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].CreatedBy;
                    titleMaster.RefreshDateTime = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].RefreshDateTime;
                    titleMaster.LanguageType = UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].LanguageType;


                    try
                    {
                        string timeStr = "";
                        string timeLocal = "";
                        // "07:15" gives "07:15 AM" and "23:59" gives "11:59 PM" in Time.
                        TimeSpan tspan = TimeSpan.Parse(UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].UserRxTiming);
                        int totalHours = tspan.Hours;
                        int Minutes = tspan.Minutes;
                        String PMAM = "AM";
                        if (totalHours == 0)
                        {
                            totalHours += 12;
                        }
                        else if (totalHours == 12)
                        {
                            PMAM = "PM";
                        }
                        else if (totalHours > 12)
                        {
                            totalHours -= 12;
                            PMAM = "PM";
                        }
                        timeLocal = String.Format("{0}:{1} {2}", totalHours.ToString().PadLeft(2, '0'), Minutes.ToString().PadLeft(2, '0'), PMAM);
                        timeStr += timeLocal;
                        titleMaster.Time = timeStr;
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }

                    // IsCustom decides MasterType after the time step, so a parse failure does not
                    // skip it.
                    if (UserRxTimingsDetailsSavetoDB.objUserRxTimingsList.ToList()[i].IsCustom)
                    {
                        titleMaster.MasterType = "Custom";
                    }
                    else
                    {
                        titleMaster.MasterType = "System";
                    }

                    try
                    {
                        // Each user timing commits on its own. A failure leaves the earlier ones
                        // stored.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is discarded, and the loop continues.
                        savedorNot = false;
                    }

                }
            }
            return savedorNot;
        }


        /// <summary>
        /// Stores the server's medicine types from ObjRxTypeMasterList items, copying RxTypeId and
        /// RxTypeName. Null or empty input returns false.
        /// </summary>
        public bool Inserttypeofmedicinemasterlist(List<ObjRxTypeMasterList> RelationTypeMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (RelationTypeMastersDetailsSavetoDB != null && RelationTypeMastersDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < RelationTypeMastersDetailsSavetoDB.Count; i++)
                {
                    typeofmedicine titleMaster = new typeofmedicine();
                    // The RxTypeId stored here has to equal RxtypeId on dosage units and RxTypeID
                    // on power units for the filtered lists to find them.
                    titleMaster.RxTypeId = RelationTypeMastersDetailsSavetoDB.ToList()[i].RxTypeId;
                    titleMaster.RxTypeName = RelationTypeMastersDetailsSavetoDB.ToList()[i].RxTypeName;
                    try
                    {
                        // Each medicine type commits by itself.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // A failing row is skipped, and the flag records only the outcome of the
                        // last row.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Stores medicine frequencies from ObjMedicineFrequencyMasterList items, copying id and
        /// name. Null or empty input returns false.
        /// </summary>
        public bool Insertmedicinefrequencymasterlist(List<ObjMedicineFrequencyMasterList> RelationTypeMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (RelationTypeMastersDetailsSavetoDB != null && RelationTypeMastersDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < RelationTypeMastersDetailsSavetoDB.Count; i++)
                {
                    medicinefrequencymaster titleMaster = new medicinefrequencymaster();
                    // Only MedicineFrequencyId and MedicineFrequencyName are kept.
                    titleMaster.MedicineFrequencyId = RelationTypeMastersDetailsSavetoDB.ToList()[i].MedicineFrequencyId;
                    titleMaster.MedicineFrequencyName = RelationTypeMastersDetailsSavetoDB.ToList()[i].MedicineFrequencyName;
                    try
                    {
                        // Each frequency commits on its own, with no transaction.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The error is dropped, and the next frequency is tried.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Each dosage unit keeps RxtypeId so getUOMfrommedicineType can offer only the units for
        /// the chosen medicine type.
        /// </summary>
        public bool Insertdosageuommasterslist(List<ObjDosageUomMasterList> RelationTypeMastersDetailsSavetoDB)
        {
            // Null or empty input returns false and writes nothing.
            bool savedorNot = false;
            if (RelationTypeMastersDetailsSavetoDB != null && RelationTypeMastersDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < RelationTypeMastersDetailsSavetoDB.Count; i++)
                {
                    dosageuommasters titleMaster = new dosageuommasters();
                    // Id, name and medicine type link are all copied, so the units can later be
                    // filtered by type.
                    titleMaster.DosageuomId = RelationTypeMastersDetailsSavetoDB.ToList()[i].DosageuomId;
                    titleMaster.DosageuomName = RelationTypeMastersDetailsSavetoDB.ToList()[i].DosageuomName;
                    titleMaster.RxtypeId = RelationTypeMastersDetailsSavetoDB.ToList()[i].RxtypeId;

                    try
                    {
                        // Each unit commits by itself. A failure midway leaves the earlier units
                        // stored.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is swallowed, and the loop goes on.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Returns the "Select" entry plus the units whose RxtypeId equals typeId. If the query
        /// throws, the exception is swallowed and the caller gets an empty list, or only whatever
        /// was added before the failure.
        /// </summary>
        public List<MasterDataModel> getUOMfrommedicineType(int typeId)
        {
            List<MasterDataModel> getorganisationmaster = new List<MasterDataModel>();
            // Left null until the query runs. Only the loop reads it, inside the same try.
            List<dosageuommasters> organisationmasterlist = null;
            try
            {
                // With typeId 2 and two stored units whose RxtypeId is 2, the result has three
                // entries: "Select", then those two units.
                organisationmasterlist = ApiConstants._gbconnection.Table<dosageuommasters>().Where(x => x.RxtypeId.Equals(typeId)).ToList();
                MasterDataModel DefaultSelect = new MasterDataModel();
                DefaultSelect.id = 0;
                DefaultSelect.title = "Select";
                getorganisationmaster.Add(DefaultSelect);
                for (int i = 0; i < organisationmasterlist.Count; i++)
                {
                    DefaultSelect = new MasterDataModel();
                    DefaultSelect.id = organisationmasterlist[i].DosageuomId;
                    DefaultSelect.title = organisationmasterlist[i].DosageuomName;
                    getorganisationmaster.Add(DefaultSelect);
                }
            }
            catch (Exception e)
            {
                // The message is read and thrown away. Control falls through to return the list as
                // far as it was built.
                e.Message.ToString();
            }
            return getorganisationmaster;
        }


        #endregion

        #region DurationUOMMasters

        /// <summary>
        /// No placeholder entry is added here, so index 0 is the first stored duration unit.
        /// </summary>
        public List<MasterDataModel> GetDuratuionUOMmasterDetails()
        {
            // Maps DurationId to id and DurationName to title. An empty table gives an empty list.
            List<MasterDataModel> getDurationUomMasters = new List<MasterDataModel>();
            List<durationuommaster> durationumasterlist = new List<durationuommaster>();
            // Reads every durationuommaster row in SQLite's order.
            durationumasterlist = ApiConstants._gbconnection.Table<durationuommaster>().ToList();
            MasterDataModel selectDurationmasters = new MasterDataModel();
            for (int i = 0; i < durationumasterlist.Count; i++)
            {
                // A fresh model for each duration unit.
                selectDurationmasters = new MasterDataModel();
                selectDurationmasters.id = durationumasterlist[i].DurationId;
                selectDurationmasters.title = durationumasterlist[i].DurationName;
                getDurationUomMasters.Add(selectDurationmasters);
            }
            return getDurationUomMasters;
        }

        /// <summary>
        /// Stores duration units from ObjDurationMasterList items, copying DurationId and
        /// DurationName. Null or empty input returns false.
        /// </summary>
        public bool Insertdurationuommasterslist(List<ObjDurationMasterList> DurationuomMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (DurationuomMastersDetailsSavetoDB != null && DurationuomMastersDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < DurationuomMastersDetailsSavetoDB.Count; i++)
                {
                    durationuommaster titleMaster = new durationuommaster();
                    // Only the id and the name go into the new row.
                    titleMaster.DurationId = DurationuomMastersDetailsSavetoDB.ToList()[i].DurationId;
                    titleMaster.DurationName = DurationuomMastersDetailsSavetoDB.ToList()[i].DurationName;

                    try
                    {
                        // Each duration unit commits on its own.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // Failures are swallowed, and the last row decides the result.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }
        #endregion


        #region PowerUOMMasters
        /// <summary>
        /// Lists every power unit after a "Select" entry with id 0, for all medicine types.
        /// GetPowerUOMmasterDetailsbyId gives the filtered version.
        /// </summary>
        public List<MasterDataModel> GetPowerUOMmasterDetails()
        {
            List<MasterDataModel> getPowerUomMasters = new List<MasterDataModel>();
            List<poweruommaster> poweruommasterlist = new List<poweruommaster>();
            // Reads the whole poweruommaster table with no filter.
            poweruommasterlist = ApiConstants._gbconnection.Table<poweruommaster>().ToList();
            MasterDataModel selectpowermasters = new MasterDataModel();
            selectpowermasters.id = 0;
            selectpowermasters.title = "Select";
            getPowerUomMasters.Add(selectpowermasters);
            for (int i = 0; i < poweruommasterlist.Count; i++)
            {
                // One model per power unit.
                selectpowermasters = new MasterDataModel();
                selectpowermasters.id = poweruommasterlist[i].PowerUomID;
                selectpowermasters.title = poweruommasterlist[i].PowerUomName;
                getPowerUomMasters.Add(selectpowermasters);
            }
            return getPowerUomMasters;
        }

        /// <summary>
        /// Like GetPowerUOMmasterDetails, but limited to rows whose RxTypeID equals the given id.
        /// The "Select" entry with id 0 is always present, even when nothing matches.
        /// </summary>
        public List<MasterDataModel> GetPowerUOMmasterDetailsbyId(int RxTypeId)
        {
            List<MasterDataModel> getPowerUomMasters = new List<MasterDataModel>();
            List<poweruommaster> poweruommasterlist = new List<poweruommaster>();
            // The RxTypeID filter runs as SQL. A type with no power units leaves just the
            // placeholder.
            poweruommasterlist = ApiConstants._gbconnection.Table<poweruommaster>().Where(x => x.RxTypeID.Equals(RxTypeId)).ToList();
            MasterDataModel selectpowermasters = new MasterDataModel();
            selectpowermasters.id = 0;
            selectpowermasters.title = "Select";
            getPowerUomMasters.Add(selectpowermasters);
            for (int i = 0; i < poweruommasterlist.Count; i++)
            {
                // Each matching unit gets its own model.
                selectpowermasters = new MasterDataModel();
                selectpowermasters.id = poweruommasterlist[i].PowerUomID;
                selectpowermasters.title = poweruommasterlist[i].PowerUomName;
                getPowerUomMasters.Add(selectpowermasters);
            }
            return getPowerUomMasters;
        }

        /// <summary>
        /// Stores power units from ObjPowerUomMaster items, copying PowerUomID, PowerUomName and
        /// RxTypeID. Null or empty input returns false.
        /// </summary>
        public bool InsertPoweruommasterslist(List<ObjPowerUomMaster> DurationuomMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (DurationuomMastersDetailsSavetoDB != null && DurationuomMastersDetailsSavetoDB.Count > 0)
            {
                for (int i = 0; i < DurationuomMastersDetailsSavetoDB.Count; i++)
                {
                    poweruommaster titleMaster = new poweruommaster();
                    titleMaster.PowerUomID = DurationuomMastersDetailsSavetoDB.ToList()[i].PowerUomID;
                    titleMaster.PowerUomName = DurationuomMastersDetailsSavetoDB.ToList()[i].PowerUomName;
                    // RxTypeID is kept so GetPowerUOMmasterDetailsbyId can select units by
                    // medicine type.
                    titleMaster.RxTypeID = DurationuomMastersDetailsSavetoDB.ToList()[i].RxTypeID;

                    try
                    {
                        // Each power unit commits by itself.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The error is discarded, and the loop goes on.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }
        #endregion


        #region TestMasters
        /// <summary>
        /// Despite the name, it returns a bool synchronously. It writes into the same
        /// reporttestmaster table as InsertReportTestMasterslist, taking RefreshDateTime from the
        /// server model.
        /// </summary>
        public bool InsertReportTestMasterslistAsync(AllMastersModel GetAllMasterSavetoDB)
        {
            bool savedorNot = false;
            // Unlike most inserts here, the model is checked for null rather than the list, so
            // objTestMasterList must be non-null whenever the model is given.
            if (GetAllMasterSavetoDB != null && GetAllMasterSavetoDB.objTestMasterList.Count > 0)
            {
                for (int i = 0; i < GetAllMasterSavetoDB.objTestMasterList.Count; i++)
                {
                    reporttestmaster titleMaster = new reporttestmaster();
                    titleMaster.TestID = GetAllMasterSavetoDB.objTestMasterList.ToList()[i].TestID;
                    titleMaster.TestName = GetAllMasterSavetoDB.objTestMasterList.ToList()[i].TestName;
                    titleMaster.TestDescription = GetAllMasterSavetoDB.objTestMasterList.ToList()[i].TestDescription;
                    // The server's RefreshDateTime goes into the lowercase refreshdatetime column.
                    titleMaster.refreshdatetime = GetAllMasterSavetoDB.objTestMasterList.ToList()[i].RefreshDateTime;
                    try
                    {
                        // Each test commits on its own.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // A failed test is skipped, and the flag records only the last outcome.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Synchronous despite the name. It fills the same diagnosticmaster table as
        /// InsertDiagnosticMasterslist, using the server's field names.
        /// </summary>
        public bool InsertDiagnosticMasterslistAsync(AllMastersModel GetAllMasterSavetoDB)
        {
            bool savedorNot = false;
            // The model is checked for null, but objDiagnosticCenterMasterList is not, so that
            // list must be present.
            if (GetAllMasterSavetoDB != null && GetAllMasterSavetoDB.objDiagnosticCenterMasterList.Count > 0)
            {
                for (int i = 0; i < GetAllMasterSavetoDB.objDiagnosticCenterMasterList.Count; i++)
                {
                    diagnosticmaster titleMaster = new diagnosticmaster();
                    // ID, name and refresh time are copied, the same three fields the list-based
                    // version stores.
                    titleMaster.DiagnosticCenterID = GetAllMasterSavetoDB.objDiagnosticCenterMasterList.ToList()[i].DiagnosticCenterID;
                    titleMaster.DiagnosticCenterName = GetAllMasterSavetoDB.objDiagnosticCenterMasterList.ToList()[i].DiagnosticCenterName;
                    titleMaster.refreshdatetime = GetAllMasterSavetoDB.objDiagnosticCenterMasterList.ToList()[i].RefreshDateTime;
                    try
                    {
                        // Each center commits on its own.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is dropped, and the loop goes on.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }
        #endregion

        #region Help Content Masters
        /// <summary>
        /// Stores help text keyed by its help content type id, together with the screen id and name
        /// it belongs to.
        /// </summary>
        public bool InsertHelpContentType(AllMastersModel UserHelpContentTypeSavetoDB)
        {
            // The model must be non-null. A null or empty objHelpContentMasterList returns false
            // with no write.
            bool savedorNot = false;
            if (UserHelpContentTypeSavetoDB.objHelpContentMasterList != null && UserHelpContentTypeSavetoDB.objHelpContentMasterList.Count > 0)
            {
                for (int i = 0; i < UserHelpContentTypeSavetoDB.objHelpContentMasterList.Count; i++)
                {
                    HelpContentMaster contentMasters = new HelpContentMaster();
                    // HelpContentTypeID is the key GethelpcontentbyScreen filters on, so it links
                    // the stored text to the screen that asks for it.
                    contentMasters.HelpcontenttypeID = UserHelpContentTypeSavetoDB.objHelpContentMasterList.ToList()[i].HelpContentTypeID;
                    contentMasters.Helpcontent = UserHelpContentTypeSavetoDB.objHelpContentMasterList.ToList()[i].HelpContent;
                    contentMasters.screenId = UserHelpContentTypeSavetoDB.objHelpContentMasterList.ToList()[i].ScreenID;
                    contentMasters.screenname = UserHelpContentTypeSavetoDB.objHelpContentMasterList.ToList()[i].ScreenName;

                    try
                    {
                        // Each help row commits by itself. Earlier rows stay stored if a later one
                        // fails.
                        ApiConstants._gbconnection.Insert(contentMasters);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The error is swallowed, and the next help row is tried.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Returns help rows whose HelpcontenttypeID equals helpID. RefreshDateTime is reformatted
        /// by Utils.customDateFormatter on the returned objects only; the stored rows keep their
        /// original value.
        /// </summary>
        public List<HelpContentMaster> GethelpcontentbyScreen(int helpID)
        {
            List<HelpContentMaster> getHelphelpcontentlist = new List<HelpContentMaster>();
            // The filter runs as SQL on HelpcontenttypeID. An id with no rows gives an empty list.
            getHelphelpcontentlist = ApiConstants._gbconnection.Table<HelpContentMaster>().Where(x => x.HelpcontenttypeID.Equals(helpID)).ToList();

            // The loop changes the objects the query returned, so each call reformats a fresh copy
            // read from the table.
            for (int i = 0; i < getHelphelpcontentlist.Count(); i++)
            {
                getHelphelpcontentlist[i].RefreshDateTime = PCLUtils.Utils.customDateFormatter(getHelphelpcontentlist[i].RefreshDateTime);
            }

            return getHelphelpcontentlist;
        }

        /// <summary>
        /// Static copy of GethelpcontentbyScreen with the same filter and date reformatting.
        /// </summary>
        public static List<HelpContentMaster> GethelpcontentbyScreenstatic(int helpID)
        {
            // Static, for callers without an instance. It uses the same shared connection.
            List<HelpContentMaster> getHelphelpcontentlist = new List<HelpContentMaster>();
            // An unknown helpID gives an empty list, and the loop below then does nothing.
            getHelphelpcontentlist = ApiConstants._gbconnection.Table<HelpContentMaster>().Where(x => x.HelpcontenttypeID.Equals(helpID)).ToList();

            for (int i = 0; i < getHelphelpcontentlist.Count(); i++)
            {
                getHelphelpcontentlist[i].RefreshDateTime = PCLUtils.Utils.customDateFormatter(getHelphelpcontentlist[i].RefreshDateTime);
            }

            return getHelphelpcontentlist;
        }
        #endregion Help Content Masters

        /// <summary>
        /// Saves the server's reasons, copying ReasonID and ReasonName. The model must be non-null,
        /// and with no await the method finishes before its task completes.
        /// </summary>
        public async Task<bool> InsertReasonMastersAsync(AllMastersModel objReasonDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (objReasonDetailsSavetoDB.objReasonMasterList != null && objReasonDetailsSavetoDB.objReasonMasterList.Count > 0)
            {
                for (int i = 0; i < objReasonDetailsSavetoDB.objReasonMasterList.Count; i++)
                {
                    reasonmasters titleMaster = new reasonmasters();
                    // Only the id and the name are kept. getReasonMasterslistfromDB reads them
                    // back as id and title.
                    titleMaster.ReasonID = objReasonDetailsSavetoDB.objReasonMasterList.ToList()[i].ReasonID;
                    titleMaster.ReasonName = objReasonDetailsSavetoDB.objReasonMasterList.ToList()[i].ReasonName;

                    try
                    {
                        // Each reason commits by itself.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is dropped, and the loop moves on.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Stores the user's location rows, including the Google place id, in the
        /// mypharmacylocation table.
        /// </summary>
        public async Task<bool> InsertUserGeoAsync(AllMastersModel objUserGeoDetailsSavetoDB)
        {
            // The model must be non-null. A null or empty objUserGeoList returns false without
            // writing.
            bool savedorNot = false;
            if (objUserGeoDetailsSavetoDB.objUserGeoList != null && objUserGeoDetailsSavetoDB.objUserGeoList.Count > 0)
            {
                for (int i = 0; i < objUserGeoDetailsSavetoDB.objUserGeoList.Count; i++)
                {
                    mypharmacylocation titleMaster = new mypharmacylocation();
                    // Each location keeps its UserID, coordinates, place id, locality and location
                    // text.
                    titleMaster.UserID = objUserGeoDetailsSavetoDB.objUserGeoList.ToList()[i].UserID;
                    titleMaster.Longitude = objUserGeoDetailsSavetoDB.objUserGeoList.ToList()[i].Longitude;
                    titleMaster.Latitude = objUserGeoDetailsSavetoDB.objUserGeoList.ToList()[i].Latitude;
                    titleMaster.GooglePlaceID = objUserGeoDetailsSavetoDB.objUserGeoList.ToList()[i].GooglePlaceID;
                    titleMaster.Locality = objUserGeoDetailsSavetoDB.objUserGeoList.ToList()[i].Locality;
                    titleMaster.Location = objUserGeoDetailsSavetoDB.objUserGeoList.ToList()[i].Location;

                    try
                    {
                        // Each location commits on its own. A failure leaves the earlier ones
                        // stored.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // Errors are swallowed per row, and the last row decides the result.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// The reason pick list starts with a "Select" entry that has id 0.
        /// </summary>
        public List<MasterDataModel> getReasonMasterslistfromDB()
        {
            // Maps ReasonID to id and ReasonName to title.
            List<MasterDataModel> getTitleMasterslistfromDB = new List<MasterDataModel>();
            List<reasonmasters> titleMastersListFromDB = new List<reasonmasters>();
            // Reads every reasonmasters row in SQLite's order.
            titleMastersListFromDB = ApiConstants._gbconnection.Table<reasonmasters>().ToList();
            MasterDataModel selectTitle = new MasterDataModel();
            selectTitle.id = 0;
            selectTitle.title = "Select";
            getTitleMasterslistfromDB.Add(selectTitle);
            for (int i = 0; i < titleMastersListFromDB.Count; i++)
            {
                // A new model for each reason.
                selectTitle = new MasterDataModel();
                selectTitle.id = titleMastersListFromDB[i].ReasonID;
                selectTitle.title = titleMastersListFromDB[i].ReasonName;
                getTitleMasterslistfromDB.Add(selectTitle);
            }
            return getTitleMasterslistfromDB;
        }

        /// <summary>
        /// Returns every stored location row as is, without mapping to picker models. An empty
        /// table gives an empty list.
        /// </summary>
        public static List<mypharmacylocation> getUsergeolistfromDB()
        {
            List<mypharmacylocation> titleMastersListFromDB = new List<mypharmacylocation>();
            titleMastersListFromDB = ApiConstants._gbconnection.Table<mypharmacylocation>().ToList();
            return titleMastersListFromDB;
        }

        /// <summary>
        /// Saves the server's medicine units, copying MedicineUOMID, MedicineUOMName and IsUnit.
        /// The model must be non-null, and the method runs synchronously.
        /// </summary>
        public async Task<bool> InsertMedicineUOMAsync(AllMastersModel objUserGeoDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (objUserGeoDetailsSavetoDB.objMedicineUOMMasterlist != null && objUserGeoDetailsSavetoDB.objMedicineUOMMasterlist.Count > 0)
            {
                for (int i = 0; i < objUserGeoDetailsSavetoDB.objMedicineUOMMasterlist.Count; i++)
                {
                    medicineuommasters titleMaster = new medicineuommasters();
                    titleMaster.MedicineUOMID = objUserGeoDetailsSavetoDB.objMedicineUOMMasterlist.ToList()[i].MedicineUOMID;
                    titleMaster.MedicineUOMName = objUserGeoDetailsSavetoDB.objMedicineUOMMasterlist.ToList()[i].MedicineUOMName;
                    // IsUnit is carried over so getUOMMedicinelistfromDB can pass it on to each
                    // picker entry.
                    titleMaster.IsUnit = objUserGeoDetailsSavetoDB.objMedicineUOMMasterlist.ToList()[i].IsUnit;


                    try
                    {
                        // Each unit commits by itself.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is discarded, and the loop moves on.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Returns stored rows rather than pick list models. The "Select" row with MedicineUOMID 0
        /// is created in memory only, is never saved, and always sits at index 0.
        /// </summary>
        public static List<medicineuommasters> getMedicinelistfromDB()
        {
            List<medicineuommasters> getmedicines = new List<medicineuommasters>();
            List<medicineuommasters> titleMastersListFromDB = new List<medicineuommasters>();
            // The placeholder is built and added before the query, so it is first whatever the
            // table holds.
            medicineuommasters selectTitle = new medicineuommasters();
            selectTitle.MedicineUOMID = 0;
            selectTitle.MedicineUOMName = "Select";
            getmedicines.Add(selectTitle);
            titleMastersListFromDB = ApiConstants._gbconnection.Table<medicineuommasters>().ToList();
            // AddRange keeps the query's order after the placeholder, so stored row k lands at
            // index k + 1.
            getmedicines.AddRange(titleMastersListFromDB);
            return getmedicines;
        }

        /// <summary>
        /// Returns the medicine unit rows whose MedicineUOMID equals id. An id of 0 finds only a
        /// stored row with id 0, never the in-memory "Select" row from getMedicinelistfromDB.
        /// </summary>
        public static List<medicineuommasters> getMedicinelistfromDBbyID(int id)
        {
            List<medicineuommasters> getmedicines = new List<medicineuommasters>();
            List<medicineuommasters> titleMastersListFromDB = new List<medicineuommasters>();
            // The comparison is turned into SQL, so the filtering happens in the database.
            titleMastersListFromDB = ApiConstants._gbconnection.Table<medicineuommasters>().Where(x => x.MedicineUOMID == id).ToList();
            return titleMastersListFromDB;
        }

        /// <summary>
        /// Carries IsUnit into each pick list entry. The "Select" placeholder keeps the default
        /// IsUnit value.
        /// </summary>
        public static List<MasterDataModel> getUOMMedicinelistfromDB()
        {
            List<MasterDataModel> getmedicines = new List<MasterDataModel>();
            List<medicineuommasters> titleMastersListFromDB = new List<medicineuommasters>();
            titleMastersListFromDB = ApiConstants._gbconnection.Table<medicineuommasters>().ToList();
            MasterDataModel DefaultSelect = new MasterDataModel();
            DefaultSelect.id = 0;
            DefaultSelect.title = "Select";
            getmedicines.Add(DefaultSelect);
            for (int i = 0; i < titleMastersListFromDB.Count; i++)
            {

                DefaultSelect = new MasterDataModel();
                // Id and name come from the stored row, and IsUnit is copied as well.
                DefaultSelect.id = titleMastersListFromDB[i].MedicineUOMID;
                DefaultSelect.title = titleMastersListFromDB[i].MedicineUOMName;
                DefaultSelect.IsUnit = titleMastersListFromDB[i].IsUnit;
                getmedicines.Add(DefaultSelect);
            }
            return getmedicines;
        }

        /// <summary>
        /// Returns the over-the-counter medicine rows whose PrescriptionId equals presid. An
        /// unknown id gives an empty list.
        /// </summary>
        public static List<medicineotctable> getMedicineotctablefromDB(int presid)
        {
            List<medicineotctable> titleMastersListFromDB = new List<medicineotctable>();
            // The filter runs as SQL on PrescriptionId, so only that prescription's rows are
            // loaded.
            titleMastersListFromDB = ApiConstants._gbconnection.Table<medicineotctable>().Where(x => x.PrescriptionId == presid).ToList();
            return titleMastersListFromDB;
        }

        /// <summary>
        /// Saves kilometre options with id, value, display text and refresh time. The model must be
        /// non-null, and with no await the loop runs before the task completes.
        /// </summary>
        public async Task<bool> InsertKilometerMasterListAsync(AllMastersModel KilometerMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (KilometerMastersDetailsSavetoDB.objKillometersMasterList != null && KilometerMastersDetailsSavetoDB.objKillometersMasterList.Count > 0)
            {
                for (int i = 0; i < KilometerMastersDetailsSavetoDB.objKillometersMasterList.Count; i++)
                {
                    kilometermaster titleMaster = new kilometermaster();
                    // kilometersID is the id getKilometerlistfromDB later uses for each picker
                    // entry.
                    titleMaster.kilometersID = KilometerMastersDetailsSavetoDB.objKillometersMasterList.ToList()[i].kilometersID;
                    titleMaster.kilometers = KilometerMastersDetailsSavetoDB.objKillometersMasterList.ToList()[i].kilometers;
                    // Builds the display text by appending " Km" to the value, so 5 is stored as
                    // "5 Km". The bare value stays in kilometers for numeric use.
                    titleMaster.kilometerswithKm = KilometerMastersDetailsSavetoDB.objKillometersMasterList.ToList()[i].kilometers + " Km";
                    titleMaster.RefreshDateTime = KilometerMastersDetailsSavetoDB.objKillometersMasterList.ToList()[i].RefreshDateTime;
                    try
                    {
                        // Each option commits on its own.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The error is dropped, and the next option is tried.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// The pick list shows kilometerswithKm, and the bare value is kept in titleforKm. For
        /// example, the entry titled "5 Km" has titleforKm 5.
        /// </summary>
        public static List<MasterDataModel> getKilometerlistfromDB()
        {
            List<MasterDataModel> getTitleMasterslistfromDB = new List<MasterDataModel>();
            List<kilometermaster> titleMastersListFromDB = new List<kilometermaster>();
            titleMastersListFromDB = ApiConstants._gbconnection.Table<kilometermaster>().ToList();
            // The placeholder's titleforKm is never set, so it keeps the default value of
            // MasterDataModel.
            MasterDataModel selectTitle = new MasterDataModel();
            selectTitle.id = 0;
            selectTitle.title = "Select";
            getTitleMasterslistfromDB.Add(selectTitle);
            for (int i = 0; i < titleMastersListFromDB.Count; i++)
            {
                selectTitle = new MasterDataModel();
                // Each stored option becomes one entry, in table order after the placeholder.
                selectTitle.id = titleMastersListFromDB[i].kilometersID;
                selectTitle.title = titleMastersListFromDB[i].kilometerswithKm;
                selectTitle.titleforKm = titleMastersListFromDB[i].kilometers;
                getTitleMasterslistfromDB.Add(selectTitle);
            }
            return getTitleMasterslistfromDB;
        }

        /// <summary>
        /// The addresstypemasterId argument is not used in the query, so every address type is
        /// returned after the "Select" entry.
        /// </summary>
        public List<MasterDataModel> GetaddresstypemasterDetailsbyId(int addresstypemasterId)
        {
            List<MasterDataModel> getOrganisationMasterslistfromDB = new List<MasterDataModel>();
            List<addresstypemaster> addresstypeMastersListFromDB = new List<addresstypemaster>();
            // Reads every address type row, the same query as getAddressTypeMasterslistfromDB.
            addresstypeMastersListFromDB = ApiConstants._gbconnection.Table<addresstypemaster>().ToList();
            MasterDataModel selectOrgtype = new MasterDataModel();
            selectOrgtype.id = 0;
            selectOrgtype.title = "Select";
            getOrganisationMasterslistfromDB.Add(selectOrgtype);
            for (int i = 0; i < addresstypeMastersListFromDB.Count; i++)
            {
                selectOrgtype = new MasterDataModel();
                // Ids and names are mapped in the same way as in the other address type pickers.
                selectOrgtype.id = addresstypeMastersListFromDB[i].addresstypeid;
                selectOrgtype.title = addresstypeMastersListFromDB[i].addresstypename;
                getOrganisationMasterslistfromDB.Add(selectOrgtype);
            }
            return getOrganisationMasterslistfromDB;
        }

        /// <summary>
        /// Leaves out the address type whose id is 3. All other types follow the "Select" entry in
        /// table order.
        /// </summary>
        public List<MasterDataModel> Getaddresstypeexceptprofile(int addresstypemasterId)
        {
            List<MasterDataModel> getOrganisationMasterslistfromDB = new List<MasterDataModel>();
            List<addresstypemaster> addresstypeMastersListFromDB = new List<addresstypemaster>();
            // Reads all address types. The id 3 test below is applied in memory, not in SQL.
            addresstypeMastersListFromDB = ApiConstants._gbconnection.Table<addresstypemaster>().ToList();
            MasterDataModel selectOrgtype = new MasterDataModel();
            selectOrgtype.id = 0;
            selectOrgtype.title = "Select";
            getOrganisationMasterslistfromDB.Add(selectOrgtype);
            for (int i = 0; i < addresstypeMastersListFromDB.Count; i++)
            {
                // With stored ids 1, 2, 3 and 4, the result is "Select", then 1, 2 and 4, four
                // entries in all.
                if (addresstypeMastersListFromDB[i].addresstypeid != 3)
                {
                    selectOrgtype = new MasterDataModel();
                    selectOrgtype.id = addresstypeMastersListFromDB[i].addresstypeid;
                    selectOrgtype.title = addresstypeMastersListFromDB[i].addresstypename;
                    getOrganisationMasterslistfromDB.Add(selectOrgtype);
                }
            }
            return getOrganisationMasterslistfromDB;
        }

        /// <summary>
        /// No placeholder entry is added, and FeedBackId is not used in the query, so every stored
        /// feedback reason is returned.
        /// </summary>
        public static List<MasterDataModel> GetFeedBackmasterDetailsbyId(int FeedBackId)
        {
            List<MasterDataModel> getFeedBackReasonmaster = new List<MasterDataModel>();
            List<feedbackreasonsmaster> feedBackReasonmasterList = new List<feedbackreasonsmaster>();
            // Reads every feedbackreasonsmaster row. An empty table gives an empty list.
            feedBackReasonmasterList = ApiConstants._gbconnection.Table<feedbackreasonsmaster>().ToList();
            MasterDataModel selectOrgtype = new MasterDataModel();
            for (int i = 0; i < feedBackReasonmasterList.Count; i++)
            {
                // FeedbackReasonMasterID becomes the id and FeedbackReason the title.
                selectOrgtype = new MasterDataModel();
                selectOrgtype.id = feedBackReasonmasterList[i].FeedbackReasonMasterID;
                selectOrgtype.title = feedBackReasonmasterList[i].FeedbackReason;
                getFeedBackReasonmaster.Add(selectOrgtype);
            }
            return getFeedBackReasonmaster;
        }

        /// <summary>
        /// No placeholder entry is added, and FeedBackId is not used in the query, so every doctor
        /// feedback reason is returned.
        /// </summary>
        public static List<MasterDataModel> GetFeedBackmasterforDoctors(int FeedBackId)
        {
            List<MasterDataModel> getFeedBackReasonmaster = new List<MasterDataModel>();
            List<doctorfeedback> feedBackReasonmasterList = new List<doctorfeedback>();
            // Reads every doctorfeedback row. An empty table gives an empty list.
            feedBackReasonmasterList = ApiConstants._gbconnection.Table<doctorfeedback>().ToList();
            MasterDataModel selectOrgtype = new MasterDataModel();
            for (int i = 0; i < feedBackReasonmasterList.Count; i++)
            {
                // DoctorFeedBackId becomes the id and DoctorFeedBackReason the title.
                selectOrgtype = new MasterDataModel();
                selectOrgtype.id = feedBackReasonmasterList[i].DoctorFeedBackId;
                selectOrgtype.title = feedBackReasonmasterList[i].DoctorFeedBackReason;
                getFeedBackReasonmaster.Add(selectOrgtype);
            }
            return getFeedBackReasonmaster;
        }

        /// <summary>
        /// Saves the server's feedback reasons with their refresh time. The model must be non-null,
        /// and the method runs synchronously before returning its task.
        /// </summary>
        public async Task<bool> InsertFeedbackMasterListAsync(AllMastersModel KilometerMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (KilometerMastersDetailsSavetoDB.objFeedBackReasonMasterList != null && KilometerMastersDetailsSavetoDB.objFeedBackReasonMasterList.Count > 0)
            {
                for (int i = 0; i < KilometerMastersDetailsSavetoDB.objFeedBackReasonMasterList.Count; i++)
                {
                    feedbackreasonsmaster titleMaster = new feedbackreasonsmaster();
                    // Id, reason text and RefreshDatetime are copied into a new
                    // feedbackreasonsmaster.
                    titleMaster.FeedbackReasonMasterID = KilometerMastersDetailsSavetoDB.objFeedBackReasonMasterList.ToList()[i].FeedbackReasonMasterID;
                    titleMaster.FeedbackReason = KilometerMastersDetailsSavetoDB.objFeedBackReasonMasterList.ToList()[i].FeedbackReason;
                    titleMaster.RefreshDatetime = KilometerMastersDetailsSavetoDB.objFeedBackReasonMasterList.ToList()[i].RefreshDatetime;
                    try
                    {
                        // Each reason commits by itself.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is swallowed, and the loop continues.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Saves doctor feedback reasons with their refresh time into doctorfeedback. The model
        /// must be non-null, and the method runs synchronously.
        /// </summary>
        public async Task<bool> InsertDoctorFeedbackMasterListAsync(AllMastersModel KilometerMastersDetailsSavetoDB)
        {
            bool savedorNot = false;
            if (KilometerMastersDetailsSavetoDB.objDoctorFeedBackMasterList != null && KilometerMastersDetailsSavetoDB.objDoctorFeedBackMasterList.Count > 0)
            {
                for (int i = 0; i < KilometerMastersDetailsSavetoDB.objDoctorFeedBackMasterList.Count; i++)
                {
                    doctorfeedback titleMaster = new doctorfeedback();
                    // DoctorFeedBackId and DoctorFeedBackReason are the values
                    // GetFeedBackmasterforDoctors reads back.
                    titleMaster.DoctorFeedBackId = KilometerMastersDetailsSavetoDB.objDoctorFeedBackMasterList.ToList()[i].DoctorFeedBackId;
                    titleMaster.DoctorFeedBackReason = KilometerMastersDetailsSavetoDB.objDoctorFeedBackMasterList.ToList()[i].DoctorFeedBackReason;
                    titleMaster.RefreshDatetime = KilometerMastersDetailsSavetoDB.objDoctorFeedBackMasterList.ToList()[i].RefreshDatetime;
                    try
                    {
                        // Each doctor feedback row commits on its own.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The error is dropped, and the last row decides the result.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }

        /// <summary>
        /// Saves health comments with refresh time and language type. The model must be non-null,
        /// and with no await the loop runs before the task completes.
        /// </summary>
        public async Task<bool> InsertHealthComments(AllMastersModel UsercommentsSavetoDB)
        {
            bool savedorNot = false;
            if (UsercommentsSavetoDB.objHealthCommentMasterList != null && UsercommentsSavetoDB.objHealthCommentMasterList.Count > 0)
            {
                for (int i = 0; i < UsercommentsSavetoDB.objHealthCommentMasterList.Count; i++)
                {
                    healthcomentmasters titleMaster = new healthcomentmasters();
                    // Id, name and RefreshDatetime are copied directly. LanguageType is handled
                    // separately below.
                    titleMaster.HealthCommentMasterId = UsercommentsSavetoDB.objHealthCommentMasterList.ToList()[i].HealthCommentMasterId;
                    titleMaster.HealthCommentName = UsercommentsSavetoDB.objHealthCommentMasterList.ToList()[i].HealthCommentName;
                    titleMaster.RefreshDatetime = UsercommentsSavetoDB.objHealthCommentMasterList.ToList()[i].RefreshDatetime;
                    // A missing LanguageType is stored as an empty string rather than null. Any
                    // other value is stored as its ToString() text.
                    if (UsercommentsSavetoDB.objHealthCommentMasterList.ToList()[i].LanguageType == null)
                    {
                        titleMaster.LanguageType = "";
                    }
                    else
                    {
                        titleMaster.LanguageType = UsercommentsSavetoDB.objHealthCommentMasterList.ToList()[i].LanguageType.ToString();
                    }

                    try
                    {
                        // Each comment commits by itself. Earlier comments stay stored if a later
                        // one fails.
                        ApiConstants._gbconnection.Insert(titleMaster);
                        savedorNot = true;
                    }
                    catch (Exception ex)
                    {
                        // The exception is discarded, and the next comment is tried.
                        savedorNot = false;
                    }
                }
            }
            return savedorNot;
        }


        /// <summary>
        /// Builds the health comment picker: a "Select" entry with id 0, then HealthCommentMasterId
        /// and HealthCommentName for each stored comment.
        /// </summary>
        public List<MasterDataModel> GetCommentMasters()
        {
            List<MasterDataModel> getTitleMasterslistfromDB = new List<MasterDataModel>();
            List<healthcomentmasters> titleMastersListFromDB = new List<healthcomentmasters>();
            // Reads every healthcomentmasters row, all language types included.
            titleMastersListFromDB = ApiConstants._gbconnection.Table<healthcomentmasters>().ToList();
            MasterDataModel selectTitle = new MasterDataModel();
            selectTitle.id = 0;
            selectTitle.title = "Select";
            getTitleMasterslistfromDB.Add(selectTitle);
            for (int i = 0; i < titleMastersListFromDB.Count; i++)
            {
                // One model per comment keeps the entries independent.
                selectTitle = new MasterDataModel();
                selectTitle.id = titleMastersListFromDB[i].HealthCommentMasterId;
                selectTitle.title = titleMastersListFromDB[i].HealthCommentName;
                getTitleMasterslistfromDB.Add(selectTitle);
            }
            return getTitleMasterslistfromDB;
        }

        /// <summary>
        /// The helpID argument is not used in the query. The list is the same as GetCommentMasters:
        /// a "Select" entry with id 0, then every comment.
        /// </summary>
        public static List<MasterDataModel> GetCommentMastersStatic(int helpID)
        {
            List<MasterDataModel> getTitleMasterslistfromDB = new List<MasterDataModel>();
            List<healthcomentmasters> titleMastersListFromDB = new List<healthcomentmasters>();
            // Runs the same query as GetCommentMasters, through the shared connection.
            titleMastersListFromDB = ApiConstants._gbconnection.Table<healthcomentmasters>().ToList();
            MasterDataModel selectTitle = new MasterDataModel();
            selectTitle.id = 0;
            selectTitle.title = "Select";
            getTitleMasterslistfromDB.Add(selectTitle);
            for (int i = 0; i < titleMastersListFromDB.Count; i++)
            {
                // Each comment becomes its own picker entry, in table order after the placeholder.
                selectTitle = new MasterDataModel();
                selectTitle.id = titleMastersListFromDB[i].HealthCommentMasterId;
                selectTitle.title = titleMastersListFromDB[i].HealthCommentName;
                getTitleMasterslistfromDB.Add(selectTitle);
            }
            return getTitleMasterslistfromDB;
        }


    }
}
