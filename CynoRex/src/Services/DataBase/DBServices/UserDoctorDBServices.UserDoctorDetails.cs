/*
 * Reads and writes local SQLite rows through the shared connection in ApiConstants._gbconnection,
 * which must be set before either method is called. GetFAIMedfromDb loads the faimedicinelist rows
 * for one medicine and orders them newest first. InsertUserDoctorDetails copies each incoming
 * doctor record into a fresh userdoctorlist row, derives display flags and a combined mobile
 * number, and stores it. The insert path treats the literal text "null" like an empty value for
 * the specialization, rating and social link fields.
 */
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {

        /// <summary>
        /// Returns the rows whose MedicineID matches, sorted by FAIDate (dd-MM-yyyy) newest first
        /// with FAIID breaking ties, or an empty list when nothing matches.
        /// </summary>
        public static List<faimedicinelist> GetFAIMedfromDb(int medicineid)
        {
			var faimeddetails = new List<faimedicinelist>();
			faimeddetails = ApiConstants._gbconnection.Table<faimedicinelist>().Where(x => x.MedicineID == medicineid).ToList();
			try {
				// ToList forces the whole sort inside the try. If any row's FAIDate is null or not
				// in dd-MM-yyyy form (for example "2020-05-01"), the exception fires before the
				// assignment, so the catch still sorts the original query result.
				faimeddetails = faimeddetails.OrderByDescending(x => DateTime.ParseExact(x.FAIDate, "dd-MM-yyyy", null)).ThenByDescending(x => x.FAIID).ToList();
			}
			catch (Exception ex) {
				var str = ex.Message.ToString();
				// Fallback ordering by FAIID alone, descending, so a bad date still yields a list
				// instead of an exception.
				faimeddetails = faimeddetails.OrderByDescending(x => x.FAIID).ToList();
			}
           return faimeddetails;
        }

        /// <summary>
        /// Returns false for a null or empty list. Otherwise rows are written one at a time, and a
        /// failure on one row does not stop later rows from being attempted.
        /// </summary>
        public bool InsertUserDoctorDetails(List<userdoctorlist> userdoctorlist)
        {
            bool dbstatus = false;


            if (userdoctorlist != null && userdoctorlist.Count > 0)
            {
                for (int i = 0; i < userdoctorlist.Count; i++)
                {
                    // A new object is built for each entry rather than inserting the incoming one,
                    // so only the fields copied below plus the derived ones reach the table.
                    userdoctorlist docs = new userdoctorlist();
                    docs.doctorid = userdoctorlist.ToList()[i].doctorid;
                    docs.titleName = userdoctorlist.ToList()[i].titleName;
                    docs.doctorfirstname = userdoctorlist.ToList()[i].doctorfirstname;
                    docs.doctormiddlename = userdoctorlist.ToList()[i].doctormiddlename;
                    docs.doctorlastname = userdoctorlist.ToList()[i].doctorlastname;
					docs.fullname = userdoctorlist.ToList()[i].fullname;
                    // Built from first and last name only, ignoring the middle name: first "A" and
                    // last "B" give "A B".
                    docs.doctorusername = userdoctorlist.ToList()[i].doctorfirstname + " " + userdoctorlist.ToList()[i].doctorlastname;
                    docs.emailid = userdoctorlist.ToList()[i].emailid;
                    docs.genderName = userdoctorlist.ToList()[i].genderName;
                    docs.photopath = userdoctorlist.ToList()[i].photopath;
                    docs.ThumbnailBytes = userdoctorlist.ToList()[i].ThumbnailBytes;
                    docs.contactNumber = userdoctorlist.ToList()[i].contactNumber;
                    docs.specilizationname = userdoctorlist.ToList()[i].specilizationname;
					docs.Rating=userdoctorlist.ToList()[i].Rating;
                    docs.DoctorPrivacy = userdoctorlist.ToList()[i].DoctorPrivacy;
                    docs.Locality = userdoctorlist.ToList()[i].Locality;
					docs.consultancyfee=userdoctorlist.ToList()[i].consultancyfee;
					docs.contactNumber_D=userdoctorlist.ToList()[i].contactNumber_D;
					docs.Experience=userdoctorlist.ToList()[i].Experience;
					docs.IsUserDocotor=userdoctorlist.ToList()[i].IsUserDocotor;
					docs.isHs=userdoctorlist.ToList()[i].isHs;
					docs.HospitalOrClinic=userdoctorlist.ToList()[i].HospitalOrClinic;
					// The specialization line and star rating are shown only when the value is
					// neither null, empty, nor the literal string "null".
					if (userdoctorlist.ToList()[i].specilizationname != null && userdoctorlist.ToList()[i].specilizationname != "" && userdoctorlist.ToList()[i].specilizationname!="null")
					{
						docs.SpecialiVisible = true;
					}
					else
					{
						docs.SpecialiVisible = false;
					}
					if (userdoctorlist.ToList()[i].Rating != null && userdoctorlist.ToList()[i].Rating != "" && userdoctorlist.ToList()[i].Rating != "null")
					{
						docs.StarVisible = true;
					}
					else
					{
						docs.StarVisible = false;
					}
                    try
                    {
                        // Each social link is normalised to "" when it is null, empty or "null",
                        // and the same blank is also written back onto the incoming element.
                        if (userdoctorlist.ToList()[i].TwitterUrl == null || userdoctorlist.ToList()[i].TwitterUrl == "" || userdoctorlist.ToList()[i].TwitterUrl=="null")
                        {
                            userdoctorlist.ToList()[i].TwitterUrl = "";
                            docs.TwitterUrl = "";
                        }
                        else
                        {
                            docs.TwitterUrl = userdoctorlist.ToList()[i].TwitterUrl;
                        }
                    }
                    catch (Exception ex)
                    {
                        var Strice = ex.Message.ToString();
                        docs.TwitterUrl = "";
                    }
                    try
                    {
                        if (userdoctorlist.ToList()[i].FacebookUrl == null || userdoctorlist.ToList()[i].FacebookUrl == "null" || userdoctorlist.ToList()[i].FacebookUrl == "")
                        {
                            userdoctorlist.ToList()[i].FacebookUrl = "";
                            docs.FacebookUrl = "";
                        }
                        else
                        {
                            docs.FacebookUrl = userdoctorlist.ToList()[i].FacebookUrl;
                        }
                    }
                    catch (Exception ex)
                    {
                        var Strice = ex.Message.ToString();
                        docs.FacebookUrl = "";
                    }
                    try
                    {
                        if (userdoctorlist.ToList()[i].LinkedinUrl == null || userdoctorlist.ToList()[i].LinkedinUrl == "null" || userdoctorlist.ToList()[i].LinkedinUrl == "" )
                        {
                            userdoctorlist.ToList()[i].LinkedinUrl = "";
                            docs.LinkedinUrl = "";
                        }
                        else
                        {
                            docs.LinkedinUrl = userdoctorlist.ToList()[i].LinkedinUrl;
                        }
                    }
                    catch (Exception ex)
                    {
                        var Strice = ex.Message.ToString();
                        docs.LinkedinUrl = "";
                    }
                    // With privacy set to "Me" the stored contactNumber is cleared, while
                    // contactNumber_D, which feeds MobileNumber below, is kept as received.
                    if (docs.DoctorPrivacy == "Me")
                    {
                        docs.contactNumber = "";
                    }
                    docs.CountryID = userdoctorlist.ToList()[i].CountryID;
                    try
                    {
                        // Unlike the social links, a literal "null" is copied through here as the
                        // country code.
                        if (userdoctorlist.ToList()[i].CountryCode == null || userdoctorlist.ToList()[i].CountryCode == "")
                        {
                            userdoctorlist.ToList()[i].CountryCode = "";
                            docs.CountryCode = "";
                        }
                        else
                        {
                            docs.CountryCode = userdoctorlist.ToList()[i].CountryCode.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        var StrCode = ex.Message.ToString();
                    }
                    // Joined without a separator, so code "+1" and contactNumber_D "5550100" give
                    // "+15550100". A null country code adds nothing to the result.
                    docs.MobileNumber = docs.CountryCode + docs.contactNumber_D;
                    try
                    {
                        // Insert is tried first. If it throws, for example because a row with the
                        // same key already exists, Update rewrites the stored row instead.
                        ApiConstants._gbconnection.Insert(docs);
                        // Once any row fails both Insert and Update, dbstatus stays false: with
                        // three doctors where the second fails, it goes true, false, false.
                        dbstatus = (i == 0) || dbstatus;
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            ApiConstants._gbconnection.Update(docs);
                            dbstatus = (i == 0) || dbstatus;
                        }
                        catch (Exception es)
                        {
                            dbstatus = false;
                        }
                    }
                }
            }
            // True only if every doctor was inserted or updated, so an earlier failed record
            // yields false; a null or empty list yields false.
            return dbstatus;
        }




    }
}
