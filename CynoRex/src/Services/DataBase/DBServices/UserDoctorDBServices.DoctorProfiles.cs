/*
 * Copies doctor data received as web API models (profile, specializations, qualifications, finding
 * and investigation items) into local table rows through the shared connection
 * ApiConstants._gbconnection, and reads those rows back by doctor or item id. Each insert method
 * copies fields across, turns null (and sometimes the literal "null") strings into empty strings,
 * derives display flags, then calls Insert and falls back to Update when Insert throws. Exceptions
 * are caught inside these methods and show up only as a false result. Some null fields are also
 * overwritten in the caller's input objects.
 */
using System;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models.WebApiModelAsync;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PCLStorage;

namespace CynoRex.Services.DataBase.DBServices
{
	public partial class UserDoctorDBServices : IUserDoctorDBServices
	{
		/// <summary>
		/// Uses only the first element of the list; an empty list returns false and writes nothing.
		/// The method awaits only the thumbnail storage call, which writes the image bytes into
		/// Folder under "DocImages".
		/// </summary>
		public static async Task<bool> InsertDoctorDetailstoDB(IList<ObjDoctorProfileList> ObjDoctorProfile, IFolder Folder)
		{
			
			bool objDoctorDeatails = false;
			try
			{
				// Any exception thrown between here and the write, outside the inner try blocks,
				// goes to the outer catch, so no row is stored and the result is false.
				if (ObjDoctorProfile.Count > 0)
				{
					var ObjProfile = new doctorprofile();
					ObjProfile.doctorid = ObjDoctorProfile[0].DoctorID;  
					ObjProfile.titleid = ObjDoctorProfile [0].TitleID;
                    ObjProfile.titleName = ObjDoctorProfile [0].TitleName;
                    ObjProfile.DoctorFullName = ObjDoctorProfile[0].DoctorFullName;
                    ObjProfile.doctorusername = ObjDoctorProfile[0].DoctorFullName;
					ObjProfile.doctorfirstname = ObjDoctorProfile [0].DoctorFirstName;
					ObjProfile.doctorlastname = ObjDoctorProfile [0].DoctorLastName;
					ObjProfile.doctormiddlename = ObjDoctorProfile [0].DoctorMiddleName;
                    ObjProfile.photopath = ObjDoctorProfile[0].PhotoPath;
					ObjProfile.GenderID = ObjDoctorProfile[0].GenderID;
					ObjProfile.genderName = ObjDoctorProfile[0].GenderName;
					ObjProfile.emailid = ObjDoctorProfile[0].EmailID;
					ObjProfile.consultancyfee = ObjDoctorProfile[0].ConsultancyFee.ToString();
					ObjProfile.DoctorPrivacy = ObjDoctorProfile[0].Privacy;
					ObjProfile.Locality = ObjDoctorProfile[0].Locality;
					ObjProfile.CommunicationFee = ObjDoctorProfile[0].CommunicationFee.ToString();
					ObjProfile.CommunicationTypeID = ObjDoctorProfile[0].CommunicationTypeID;
					ObjProfile.CommunicationTypeName = ObjDoctorProfile[0].CommunicationTypeName;
					ObjProfile.CommunicationOfferingTypeID = ObjDoctorProfile [0].CommunicationOfferingTypeID;
					ObjProfile.CommunicationSLAID = ObjDoctorProfile [0].CommunicationSLAID;
					// ToString here and on the fee fields makes the table columns hold text,
					// whatever the API model's types are.
					ObjProfile.CommunicationSLAname = ObjDoctorProfile [0].CommunicationSLAname.ToString();
					ObjProfile.Rating = ObjDoctorProfile [0].Rating;
					ObjProfile.RefreshDateTime = ObjDoctorProfile [0].RefreshDateTime;
					ObjProfile.CommunicationOfferingTypeName = ObjDoctorProfile [0].CommunicationOfferingTypeName;
					// Starts empty; nothing in this method sets a large image path.
					ObjProfile.LargeImageFilePath = "";
					ObjProfile.GooglePlaceID = ObjDoctorProfile [0].GooglePlaceID;
					ObjProfile.SpecializationID = ObjDoctorProfile [0].SpecializationID;
					ObjProfile.specilizationname = ObjDoctorProfile [0].SpecilizationName;
					// Both contactNumber and MobileNumber take the model's MobileNumber, so the
					// two columns hold the same value.
					ObjProfile.contactNumber = ObjDoctorProfile [0].MobileNumber;

					ObjProfile.MobileNumber = ObjDoctorProfile [0].MobileNumber; 

					ObjProfile.CountryCode = ObjDoctorProfile [0].CountryCode;
					ObjProfile.CountryID = ObjDoctorProfile [0].CountryID;
					ObjProfile.DoctorDescription = ObjDoctorProfile [0].DoctorDetails;
					ObjProfile.DoctorTotalExperience = ObjDoctorProfile [0].DoctorTotalExperience;
					ObjProfile.ConnectionStatusID = ObjDoctorProfile [0].ConnectionStatusID;
					ObjProfile.CommunicationAvalibility = ObjDoctorProfile [0].CommunicationAvalibility.ToString();
					// Experience repeats DoctorTotalExperience, so both columns hold the same
					// value.
					ObjProfile.Experience = ObjDoctorProfile [0].DoctorTotalExperience;
					try
					{
						// Null and empty both become "", so the visibility check below has to test
						// only for a non-empty value.
						if (ObjDoctorProfile [0].ConnectionStatusName != null && ObjDoctorProfile [0].ConnectionStatusName != "") {
							ObjProfile.ConnectionStatusName = ObjDoctorProfile [0].ConnectionStatusName;
						} else {
							ObjProfile.ConnectionStatusName = "";
						}
					}
					catch (Exception p) 
					{
						p.Message.ToString ();
						ObjProfile.ConnectionStatusName = "";
					}

					// ConnStatusVisible is true only when a non-empty connection status name came
					// from the API.
					if (ObjProfile.ConnectionStatusName != "" && ObjProfile.ConnectionStatusName != null) {
						ObjProfile.ConnStatusVisible = true; 
					} else {
						ObjProfile.ConnStatusVisible = false;
					}

					try
					{
						if (ObjDoctorProfile [0].HospitalOrClinic != null && ObjDoctorProfile [0].HospitalOrClinic != "") {
							ObjProfile.HospitalOrClinic = ObjDoctorProfile [0].HospitalOrClinic;
						} else {
							ObjProfile.HospitalOrClinic = "";
						}
					}
					catch (Exception q) 
					{
						q.Message.ToString ();
						ObjProfile.HospitalOrClinic = "";
					}

					try 
					{
						// On a missing value the input object is also set to "", so the caller's
						// list sees the same value that was stored.
						if (ObjDoctorProfile[0].GovtRegNo!=null && ObjDoctorProfile[0].GovtRegNo != "") {
							ObjProfile.GovtRegNo = ObjDoctorProfile [0].GovtRegNo;
						} else { 
							ObjDoctorProfile[0].GovtRegNo = "";
							ObjProfile.GovtRegNo = "";
						}
					}
					catch (Exception i) 
					{
						i.Message.ToString ();
						ObjProfile.GovtRegNo = "";
					}
					
					try
                    {
                        // With non-empty bytes the stored file name becomes the picture path. With
                        // no bytes, or if storing fails, the path is the "res:"-prefixed
                        // "uname_icon" placeholder instead.
                        if (ObjDoctorProfile [0].ThumbnailBytes != null && ObjDoctorProfile [0].ThumbnailBytes.Length > 0) {
                            string StoredFileName = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes (Folder, ObjDoctorProfile [0].ThumbnailBytes, "DocImages");
                            ObjProfile.userdoctorspicFilePath = StoredFileName.ToString ();
                        } else {
                            ObjProfile.userdoctorspicFilePath = "res:" + "uname_icon";
                        }
                    }
                    catch (Exception k) 
					{
						k.Message.ToString ();
						ObjProfile.userdoctorspicFilePath = "res:" + "uname_icon";
					}

					try
                    {
                        // The literal text "null" counts as missing, just like null and "". The
                        // input object gets the same "" value. The Facebook and LinkedIn blocks
                        // below follow the same rule.
                        if (ObjDoctorProfile [0].TwitterUrl == null || ObjDoctorProfile [0].TwitterUrl == "" || ObjDoctorProfile [0].TwitterUrl == "null") {
                            ObjDoctorProfile [0].TwitterUrl = "";
                            ObjProfile.TwitterUrl = "";
                        } else {
                            ObjProfile.TwitterUrl = ObjDoctorProfile [0].TwitterUrl;
                        }
                    } catch (Exception l) {
                        l.Message.ToString ();
                        ObjProfile.TwitterUrl = "";
                    }

                    try 
					{
						if (ObjDoctorProfile [0].FacebookUrl == null || ObjDoctorProfile [0].FacebookUrl == "null" || ObjDoctorProfile [0].FacebookUrl == "") {
							ObjDoctorProfile [0].FacebookUrl = "";
							ObjProfile.FacebookUrl = "";
						} else {
							ObjProfile.FacebookUrl = ObjDoctorProfile [0].FacebookUrl;
						}
					} catch (Exception o) {
						o.Message.ToString ();
						ObjProfile.FacebookUrl = "";
					}

					try 
					{
						if (ObjDoctorProfile [0].LinkedinUrl == null || ObjDoctorProfile [0].LinkedinUrl == "null" || ObjDoctorProfile [0].LinkedinUrl == "") {
							ObjDoctorProfile [0].LinkedinUrl = "";
							ObjProfile.LinkedinUrl = "";
						} else {
							ObjProfile.LinkedinUrl = ObjDoctorProfile [0].LinkedinUrl;
						}
					} catch (Exception m) {
						m.Message.ToString ();
						ObjProfile.LinkedinUrl = "";
					}

					// Any exception from Insert, not only a conflict with an existing row, leads
					// to an Update of the same object. The result is true if either call succeeds
					// and false if both throw.
					try
					{
						ApiConstants._gbconnection.Insert (ObjProfile);
						objDoctorDeatails = true;
					}
					catch(Exception e)
					{
						try
						{
							ApiConstants._gbconnection.Update (ObjProfile);
							objDoctorDeatails = true;
						}
						catch(Exception ex)
						{
							ex.Message.ToString ();
							objDoctorDeatails = false;
						}
						e.Message.ToString ();
					}
				}
			}
			catch(Exception e)
			{
				e.Message.ToString ();
				objDoctorDeatails = false;
			}
			return objDoctorDeatails;
		}


		/// <summary>
		/// Reads the userdoctorlist table, not the doctorprofile table that InsertDoctorDetailstoDB
		/// fills. It returns every row whose doctorid matches, or an empty list if none match.
		/// </summary>
		public static List<userdoctorlist> GetDoctorProfileDetails(int doctorid)
		{
			var prolist = new List<userdoctorlist> ();
			return (from x in ApiConstants._gbconnection.Table<userdoctorlist>()
				where x.doctorid == doctorid
				select x).ToList();
		}

		/// <summary>
		/// Returns the doctorprofile rows stored by InsertDoctorDetailstoDB for this doctor. The
		/// list is built at once, so later writes do not change it.
		/// </summary>
		public static List<doctorprofile> GetDocProfileDetails(int doctorid)
		{
			var prolist = new List<doctorprofile> ();
			return (from x in ApiConstants._gbconnection.Table<doctorprofile>()
				where x.doctorid == doctorid
				select x).ToList();
		}

		//InsertDocSpeciDetailstoDB
		public static async Task<bool> InsertDocSpeciDetailstoDB(IList<ObjDoctorSpecializationList>  ObjDocSpeci)
		{
			// Contains no await, so the work runs synchronously and the returned task is already
			// complete. Each item is turned into its own row and written on its own. The result
			// reflects only the last item's write, so an earlier failure can be hidden by a later
			// success.
			bool doctorspecidetails = false;
			try
			{
				var docspeci = new doctorspecialization ();

				if (ObjDocSpeci.Count > 0) {
					for (int i = 0; i < ObjDocSpeci.Count; i++) {
						
						docspeci = new doctorspecialization ();
						docspeci.doctorid = ObjDocSpeci [i].DoctorID;
						docspeci.doctorspecializationid = ObjDocSpeci [i].DoctorSpecializationID;
						docspeci.specializationid = ObjDocSpeci [i].SpecializationID;
						docspeci.createdby = ObjDocSpeci [i].CreatedBy;
                        docspeci.SpecilizationName = ObjDocSpeci [i].SpecilizationName;
                        // This starting value is replaced further down, when the "Others" rule
                        // picks the final display text.
                        docspeci.DoctorSpeialization = ObjDocSpeci [i].SpecilizationName;
						docspeci.primaryspecialization = ObjDocSpeci [i].PrimarySpecialization;
						docspeci.updatedby = ObjDocSpeci [i].UpdatedBy;
						docspeci.FromYear = ObjDocSpeci [i].FromYear;
						docspeci.ToYear = ObjDocSpeci [i].ToYear;
						docspeci.SpeclIsDeleted = ObjDocSpeci [i].SpeclIsDeleted;

						// Experience 1 gives "1Yr.", 0 gives "0" with no unit, and 5 gives
						// "5Yrs.". A negative value such as -2 passes the first test and gives
						// "-2Yr.".
						if (ObjDocSpeci[i].Experience <= 1 && ObjDocSpeci[i].Experience != 0) {
							docspeci.Experience = ObjDocSpeci [i].Experience.ToString () + "Yr.";
						} else if (ObjDocSpeci[i].Experience == 0) {
							docspeci.Experience = ObjDocSpeci [i].Experience.ToString ();
						} else {
							docspeci.Experience = ObjDocSpeci [i].Experience.ToString () + "Yrs.";
						}

						try
						{
							// A null refresh time is stored as "" and also written back into the
							// input item.
							if (ObjDocSpeci [i].RefreshDateTime == null) {
								ObjDocSpeci [i].RefreshDateTime = "";
								docspeci.refreshdatetime = "";
							} else {
								docspeci.refreshdatetime = ObjDocSpeci [i].RefreshDateTime;
							}
						}
						catch (Exception e) 
						{
							e.Message.ToString ();
							docspeci.refreshdatetime = "";
						}

						try
						{
							if (ObjDocSpeci [i].LanguageType == null) {
								ObjDocSpeci [i].LanguageType = "";
								docspeci.LanguageType = "";
							} else {
								docspeci.LanguageType = ObjDocSpeci [i].LanguageType;
							}
						}
						catch (Exception e) 
						{
							e.Message.ToString ();
							docspeci.LanguageType = "";
						}

						try
						{
							// A null free text becomes "" both in the input and in the row. The
							// display text set in the else branch is overridden by the "Others"
							// rule below.
							if (ObjDocSpeci [i].SpecializationText == null) {
								ObjDocSpeci [i].SpecializationText = "";
								docspeci.SpecilizationText = "";
							} else {
								docspeci.SpecilizationText = ObjDocSpeci [i].SpecializationText.ToString();
								docspeci.DoctorSpeialization= ObjDocSpeci [i].SpecializationText.ToString();
							}
						}
						catch (Exception e) 
						{
							e.Message.ToString ();
							docspeci.DoctorSpeialization = "";
						}

						try
						{
							// Sets the final display specialization. With the name "Others" it
							// takes the free text, which by now is "" rather than null when none
							// was sent. With any other name it takes the specialization name.
							if(ObjDocSpeci [i].SpecilizationName=="Others")
							{
								docspeci.DoctorSpeialization = ObjDocSpeci [i].SpecializationText;
							}
							else
							{
								docspeci.DoctorSpeialization = ObjDocSpeci [i].SpecilizationName;
							}
						}
						catch (Exception e) 
						{
							e.Message.ToString ();
							docspeci.DoctorSpeialization = "";
						}

						try
						{
							// Same Insert-then-Update fallback as the profile write;
							// doctorspecidetails is overwritten on each item, so only the last
							// write counts.
							ApiConstants._gbconnection.Insert (docspeci);
							doctorspecidetails = true;
						}
						catch (Exception ex) 
						{
							try
							{
								ApiConstants._gbconnection.Update (docspeci);
								doctorspecidetails = true;
							}
							catch (Exception e) 
							{
								e.Message.ToString ();
								doctorspecidetails = false;
							}
							ex.Message.ToString ();
						}
					}
				}
			}
			catch (Exception e) 
			{
				// An exception outside the per-field guards stops the loop, so later items are not
				// written. The result is reset to false even if earlier items were stored.
				e.Message.ToString ();
				doctorspecidetails = false;
			}
			return doctorspecidetails;
		}


		/// <summary>
		/// Returns every specialization row stored for the doctor, including rows whose
		/// SpeclIsDeleted flag is set, because no other filter is applied.
		/// </summary>
		public static List<doctorspecialization> GetDocSpeBYID(int doctorid)
		{
			var docspelist = new List<doctorspecialization> ();
			return (from x in ApiConstants._gbconnection.Table<doctorspecialization>()
				where x.doctorid.Equals(doctorid)
				select x).ToList();
		}


		/// <summary>
		/// Follows the same steps as InsertDocSpeciDetailstoDB: runs synchronously, writes one row
		/// per item, and returns the result of the last write.
		/// </summary>
		public static async Task<bool> InsertDocQualiDetailstoDB(IList<ObjDoctorQualificationList>  ObjDocqualifi)
		{
			bool doctordqualifdetails = false;
			try
			{
				var dqualifi = new doctorqualification ();

				if (ObjDocqualifi.Count > 0) {
					for (int i = 0; i < ObjDocqualifi.Count; i++) {

						dqualifi = new doctorqualification ();
						dqualifi.doctorid = ObjDocqualifi [i].DoctorID;
						dqualifi.doctorqualificationid = ObjDocqualifi [i].DoctorQualificationID;
						dqualifi.qualificationid = ObjDocqualifi [i].QualificationID;
                        dqualifi.QualificationName = ObjDocqualifi [i].QualificationName;
                        dqualifi.DoctorQualification = ObjDocqualifi [i].QualificationName;
						dqualifi.college = ObjDocqualifi [i].College;
						// Year is converted to text because the year column holds a string.
						dqualifi.year = ObjDocqualifi [i].Year.ToString();
						dqualifi.updatedby = ObjDocqualifi [i].UpdatedBy;
						dqualifi.QualIsDeleted = ObjDocqualifi [i].QualIsDeleted;
						try
						{
							if (ObjDocqualifi [i].RefreshDateTime == null) {
								ObjDocqualifi [i].RefreshDateTime = "";
								dqualifi.refreshdatetime = "";
							} else {
								dqualifi.refreshdatetime = ObjDocqualifi [i].RefreshDateTime;
							}
						}
						catch (Exception e) 
						{
							e.Message.ToString ();
							dqualifi.refreshdatetime = "";
						}

						try
						{
							// When free text is present it becomes the display qualification for
							// now; the "Others" rule below decides the final value.
							if (ObjDocqualifi [i].QualificationText == null) {
								ObjDocqualifi [i].QualificationText = "";
								dqualifi.QualificationText = "";
							} else {
								dqualifi.QualificationText = ObjDocqualifi [i].QualificationText.ToString ();
								dqualifi.DoctorQualification = ObjDocqualifi [i].QualificationText.ToString ();
							}
						}
						catch (Exception e) 
						{
							e.Message.ToString ();
							dqualifi.QualificationText = "";
							dqualifi.DoctorQualification = "";
						}

						try
						{
							// "Others" takes the free text, which is "" rather than null by this
							// point when none came in. Any other name uses the qualification name
							// itself.
							if(ObjDocqualifi[i].QualificationName=="Others")
							{
								dqualifi.DoctorQualification = ObjDocqualifi [i].QualificationText;
							}
							else
							{
								dqualifi.DoctorQualification = ObjDocqualifi [i].QualificationName;
							}
						}
						catch (Exception e) 
						{
							e.Message.ToString ();
							dqualifi.DoctorQualification = "";
						}

						try
						{
							ApiConstants._gbconnection.Insert (dqualifi);
							doctordqualifdetails = true;
						}
						catch (Exception ex) 
						{
							try
							{
								ApiConstants._gbconnection.Update (dqualifi);
								doctordqualifdetails = true;
							}
							catch (Exception e) 
							{
								e.Message.ToString ();
								doctordqualifdetails = false;
							}
							ex.Message.ToString ();
						}
					}
				}
			}
			catch(Exception e)
			{
				// Unlike the specialization method, this catch leaves the flag as it was, so an
				// abort after a successful earlier item still returns true.
				e.Message.ToString ();
			}
			return doctordqualifdetails;
		}

		/// <summary>
		/// Returns every qualification row stored for the doctor, with no filter on QualIsDeleted.
		/// </summary>
		public static List<doctorqualification> GetDocQualiByID(int doctorid)
		{
			var doctqualist = new List<doctorqualification> ();
			return (from x in ApiConstants._gbconnection.Table<doctorqualification>()
				where x.doctorid.Equals(doctorid)
				select x).ToList();
		}


		/// <summary>
		/// Synchronous. One failist row is written per input item, and the returned flag holds the
		/// outcome of the last write attempted.
		/// </summary>
		public static bool InsertFaiListToDB(IList<ObjFindingandInvestigationList> faireportlist)
		{
			bool faiList = false;
			try
			{
				var faitem = new failist ();
				if (faireportlist.Count > 0) {
					for (int i = 0; i < faireportlist.Count; i++) {
						faitem = new failist ();
						faitem.FAIID = faireportlist [i].FAIID;
						faitem.DoctorId = faireportlist [i].DoctorId;
						faitem.ProblemDetails = faireportlist [i].ProblemDetails;
						faitem.DoctorName = faireportlist [i].DoctorName;
						faitem.UserId = faireportlist [i].UserId;
						faitem.FAIDescription = faireportlist [i].FAIDescription;
						// A null DiagnosisDescription is stored as an empty string. Converting to a
						// string throws on a null FAIStatusName or a null RefreshDateTime. The outer
						// catch then stops processing the remaining items.
						faitem.DiagnosisDescription = (faireportlist [i].DiagnosisDescription ?? "").ToString ();
						faitem.FAIDate = faireportlist [i].FAIDate;
						faitem.FAIStatusID = faireportlist [i].FAIStatusID;
						faitem.FAIStatusName = faireportlist [i].FAIStatusName.ToString ();
						faitem.createdby = faireportlist [i].createdby;
						faitem.updatedby = faireportlist [i].updatedby;
						faitem.RefreshDateTime = faireportlist [i].RefreshDateTime.ToString ();
						faitem.FAIIsDeleted = faireportlist [i].FAIIsDeleted;
						faitem.FAIIsUpdated = faireportlist [i].FAIIsUpdated;

						// FAIDiagonDes is true only for a non-empty diagnosis text; an empty
						// string counts as absent.
						if (faireportlist [i].DiagnosisDescription != null && faireportlist [i].DiagnosisDescription != "") {
							faitem.FAIDiagonDes = true;
						} else {
							faitem.FAIDiagonDes = false;
						}

						// FAIStaVisble is true for every status id other than 1, the only status
						// GetFAIActiveListfromDb returns.
						if (faireportlist [i].FAIStatusID != 1) {
							faitem.FAIStaVisble = true;
						} else {
							faitem.FAIStaVisble = false;
						}

						// FAIInvesDes shows whether a non-empty investigation description came in.
						if (faireportlist [i].FAIDescription != null && faireportlist [i].FAIDescription != "") {
							faitem.FAIInvesDes = true;
						} else {
							faitem.FAIInvesDes = false;
						}

						// IsProbDetails is set to true on every stored item, whatever
						// ProblemDetails holds.
						faitem.IsProbDetails = true;

						try
						{
							if (faireportlist [i].LanguageType == null) {
								faireportlist [i].LanguageType = "";
								faitem.LanguageType = "";
							} else {
								faitem.LanguageType = faireportlist [i].LanguageType;
							}
						}
						catch (Exception e) {
							e.Message.ToString ();
							faitem.LanguageType = "";
						}

						try 
						{
							// Same Insert-then-Update fallback; faiList is overwritten on each
							// item.
							ApiConstants._gbconnection.Insert (faitem);
							faiList = true;
						}
						catch (Exception ex) 
						{
							try 
							{
								ApiConstants._gbconnection.Update (faitem);
								faiList = true;
							}
							catch (Exception exx) 
							{
								exx.Message.ToString ();
								faiList = false;
							}
							ex.Message.ToString ();
						}
					}
				}
			}
			catch (Exception e) 
			{
				// Leaves faiList unchanged, so if an item throws during mapping after an earlier
				// item was written, the result still reports that earlier write.
				e.Message.ToString ();
			}
			return faiList;
		}

		/// <summary>
		/// Filters status 1 in the query, builds the list, then sorts it in memory. Items are
		/// ordered newest first by FAIDate, which is parsed in exact "dd-MM-yyyy" form; items on
		/// the same day with FAIID 7 and 9 come out 9 then 7. A date in any other format throws
		/// FormatException, and it is not caught here.
		/// </summary>
		public static List<failist> GetFAIActiveListfromDb()
		{
			var faiResult = new List<failist> ();

			return (from x in ApiConstants._gbconnection.Table<failist>()
				where x.FAIStatusID == 1 select x).ToList().OrderByDescending(x=>DateTime.ParseExact(x.FAIDate, "dd-MM-yyyy", null)).ThenByDescending(x=>x.FAIID).ToList ();

		}

		/// <summary>
		/// Returns the rows whose FAIID matches, or an empty list; status and deleted flags are not
		/// checked.
		/// </summary>
		public static List<failist> GetFAIDetailsfromDb(int faiid)
		{
			return (from x in ApiConstants._gbconnection.Table<failist> ()
				where x.FAIID == faiid
				select x).ToList ();
		}
	}
}
