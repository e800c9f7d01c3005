/*
 * Copies lists of doctor records such as addresses, specializations, experience, hospital links,
 * qualifications, registrations, contact numbers and practice timings into local tables, reads
 * single records back by key, and builds a doctor picker list. Every method works through the one
 * static connection ApiConstants._gbconnection, so all inserts and queries here share its state.
 * Each insert method follows the same loop: copy one source item into a fresh table object, insert
 * it inside its own try/catch, and fold the outcome into one flag. A failed row does not stop the
 * loop, so later rows are still written. Nothing here rolls back rows that were already inserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.ViewModels;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {
        /// <summary>
        /// Copies each address into a new doctoraddress and inserts it into the shared connection.
        /// Returns false for a null or empty list; otherwise returns true only if every insert
        /// succeeded.
        /// </summary>
        public static bool InsertDoctorsAddress(List<doctoraddress> doctoraddresslist)
        {
            // The flag starts false, so a call that never enters the loop returns false without
            // touching the connection.
            bool result = false;
            if (doctoraddresslist != null && doctoraddresslist.Count > 0)
            {
                for (int d = 0; d < doctoraddresslist.Count; d++)
                {
                    // Only the fields assigned below reach the new row; any other member of
                    // doctoraddress keeps its default, and the caller's own objects are never
                    // passed to Insert.
                    doctoraddress td = new doctoraddress();
                    td.doctorid = doctoraddresslist[d].doctorid;
                    td.doctoraddressid = doctoraddresslist[d].doctoraddressid;
                    td.addresstypename = doctoraddresslist[d].addresstypename;
                    td.doctoraddresss = doctoraddresslist[d].doctoraddresss;
                    td.Addresstypeid = doctoraddresslist[d].Addresstypeid;
                    td.nameofprivacy = doctoraddresslist[d].nameofprivacy;
                    td.privacyid = doctoraddresslist[d].privacyid;
                    td.refreshdatetime = doctoraddresslist[d].refreshdatetime;

                    // The try wraps one row only, so an exception skips just that row and the loop
                    // goes on to the next index.
                    try
                    {
                        ApiConstants._gbconnection.Insert(td);
                        // Only index 0 can turn the flag on; later rows keep its current value.
                        // With three rows where the second throws, the trace is d=0 true, d=1
                        // false, d=2 (false || false) false. With three rows that all succeed it
                        // stays true.
                        result = (d == 0) || result;
                    }
                    catch (Exception)
                    {
                        // Once any row fails the flag stays false, so a later successful row does
                        // not hide the missing one.
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same pattern as InsertDoctorsAddress. Null or empty input returns false, and the result
        /// is true only if every specialization was inserted.
        /// </summary>
        public static bool Insertdoctorspecializationlist(List<doctorspecialization> doctorspecializationlist)
        {
            bool result = false;
            if (doctorspecializationlist != null && doctorspecializationlist.Count > 0)
            {
                for (int d = 0; d < doctorspecializationlist.Count; d++)
                {
                    // Six fields are copied; anything else on doctorspecialization is left at its
                    // default in the inserted row.
                    doctorspecialization td = new doctorspecialization();
                    td.doctorid = doctorspecializationlist[d].doctorid;
                    td.doctorspecializationid = doctorspecializationlist[d].doctorspecializationid;
                    td.specializationid = doctorspecializationlist[d].specializationid;
                    td.SpecilizationName = doctorspecializationlist[d].SpecilizationName;
                    td.primaryspecialization = doctorspecializationlist[d].primaryspecialization;
                    td.refreshdatetime = doctorspecializationlist[d].refreshdatetime;

                    try
                    {
                        ApiConstants._gbconnection.Insert(td);
                        // As in InsertDoctorsAddress, a failure at index 0 leaves the flag false
                        // for the whole call even if every later row succeeds.
                        result = (d == 0) || result;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Copies each experience entry, including both year fields and the experience value, into
        /// a new doctorexperience and inserts it. It returns false for a null or empty list.
        /// Otherwise it returns true only if every row was inserted, because the flag is set only
        /// at index 0 and any caught exception clears it for good.
        /// </summary>
        public static bool Insertdoctorexperience(List<doctorexperience> doctorexperiencelist)
        {
            bool result = false;
            if (doctorexperiencelist != null && doctorexperiencelist.Count > 0)
            {
                for (int d = 0; d < doctorexperiencelist.Count; d++)
                {
                    doctorexperience td = new doctorexperience();
                    td.doctorid = doctorexperiencelist[d].doctorid;
                    td.doctorexperienceid = doctorexperiencelist[d].doctorexperienceid;
                    td.hospitalid = doctorexperiencelist[d].hospitalid;
                    td.hospitalname = doctorexperiencelist[d].hospitalname;
                    td.fromyear = doctorexperiencelist[d].fromyear;
                    td.toyear = doctorexperiencelist[d].toyear;
                    td.experience = doctorexperiencelist[d].experience;
                    td.refreshdatetime = doctorexperiencelist[d].refreshdatetime;
                    // A failed row is swallowed here and the remaining rows are still attempted,
                    // so a false result can still leave some rows in the table.
                    try
                    {
                        ApiConstants._gbconnection.Insert(td);
                        result = (d == 0) || result;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same pattern as InsertDoctorsAddress. The result is true only if every association was
        /// inserted.
        /// </summary>
        public static bool InsertHospitalAssociation(List<doctorhospitalassociation> doctorhospitalassociationlist)
        {
            bool result = false;
            if (doctorhospitalassociationlist != null && doctorhospitalassociationlist.Count > 0)
            {
                for (int d = 0; d < doctorhospitalassociationlist.Count; d++)
                {
                    // The hospital name and the selfclinic flag are copied as they stand; nothing
                    // checks that hospitalid matches HospitalName.
                    doctorhospitalassociation td = new doctorhospitalassociation();
                    td.doctorid = doctorhospitalassociationlist[d].doctorid;
                    td.doctorhospitalassociationid = doctorhospitalassociationlist[d].doctorhospitalassociationid;
                    td.hospitalid = doctorhospitalassociationlist[d].hospitalid;
                    td.selfclinic = doctorhospitalassociationlist[d].selfclinic;
                    td.HospitalName = doctorhospitalassociationlist[d].HospitalName;
                    td.refreshdatetime = doctorhospitalassociationlist[d].refreshdatetime;

                    try
                    {
                        ApiConstants._gbconnection.Insert(td);
                        result = (d == 0) || result;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every doctorqualification row whose doctorqualificationid equals the argument.
        /// The list is empty when nothing matches and holds more than one row if the key was stored
        /// twice.
        /// </summary>
        public static List<doctorqualification> getdoctorqualificationwithQId(int doctorqualificationid)
        {
            List<doctorqualification> dctlist = new List<doctorqualification>();
            // The empty list built above is thrown away here, and the query result is returned
            // instead.
            dctlist = ApiConstants._gbconnection.Table<doctorqualification>().Where(x => x.doctorqualificationid.Equals(doctorqualificationid)).ToList<doctorqualification>();
            return dctlist;
        }

        /// <summary>
        /// Filters doctorcontactdetails on doctorcontactdetailsid, not on a doctor id, and returns
        /// all matches, or an empty list if there are none.
        /// </summary>
        public static List<doctorcontactdetails> getdoctoraltercontactdetailswithDId(int doctorcontactdetailsid)
        {
            List<doctorcontactdetails> dctlist = new List<doctorcontactdetails>();
            dctlist = ApiConstants._gbconnection.Table<doctorcontactdetails>().Where(x => x.doctorcontactdetailsid.Equals(doctorcontactdetailsid)).ToList<doctorcontactdetails>();
            return dctlist;
        }

        /// <summary>
        /// Filters doctoraddress on doctoraddressid and returns every matching row, or an empty
        /// list.
        /// </summary>
        public static List<doctoraddress> getdoctoraddressdetailswithDId(int doctoraddressid)
        {
            List<doctoraddress> dctlist = new List<doctoraddress>();
            dctlist = ApiConstants._gbconnection.Table<doctoraddress>().Where(x => x.doctoraddressid.Equals(doctoraddressid)).ToList<doctoraddress>();
            return dctlist;
        }

        /// <summary>
        /// Filters doctorregistration on doctorregistrationid and returns every matching row, or an
        /// empty list.
        /// </summary>
        public static List<doctorregistration> getdoctorRegistrationdetailswithDId(int doctorregistrationid)
        {
            List<doctorregistration> dctlist = new List<doctorregistration>();
            dctlist = ApiConstants._gbconnection.Table<doctorregistration>().Where(x => x.doctorregistrationid.Equals(doctorregistrationid)).ToList<doctorregistration>();
            return dctlist;
        }

        /// <summary>
        /// Filters doctorspecialization on doctorspecializationid and returns every matching row,
        /// or an empty list.
        /// </summary>
        public static List<doctorspecialization> getdoctorSpeacializationdetailswithDId(int doctorspecializationid)
        {
            List<doctorspecialization> dctlist = new List<doctorspecialization>();
            dctlist = ApiConstants._gbconnection.Table<doctorspecialization>().Where(x => x.doctorspecializationid.Equals(doctorspecializationid)).ToList<doctorspecialization>();
            return dctlist;
        }

        /// <summary>
        /// Filters doctorexperience on doctorexperienceid and returns every matching row, or an
        /// empty list.
        /// </summary>
        public static List<doctorexperience> getdoctorExperiencedetailswithDId(int doctorexperienceid)
        {
            List<doctorexperience> dctlist = new List<doctorexperience>();
            dctlist = ApiConstants._gbconnection.Table<doctorexperience>().Where(x => x.doctorexperienceid.Equals(doctorexperienceid)).ToList<doctorexperience>();
            return dctlist;
        }

        /// <summary>
        /// Filters doctorhospitalassociation on doctorhospitalassociationid and returns every
        /// matching row, or an empty list.
        /// </summary>
        public static List<doctorhospitalassociation> getdoctorassociationdetailswithDId(int doctorhospitalassociationid)
        {
            List<doctorhospitalassociation> dctlist = new List<doctorhospitalassociation>();
            dctlist = ApiConstants._gbconnection.Table<doctorhospitalassociation>().Where(x => x.doctorhospitalassociationid.Equals(doctorhospitalassociationid)).ToList<doctorhospitalassociation>();
            return dctlist;
        }

        /// <summary>
        /// Same pattern as InsertDoctorsAddress. The result is true only if every qualification
        /// was inserted.
        /// </summary>
        public static bool Insertdoctorqualification(List<doctorqualification> doctorqualificationlist)
        {
            bool result = false;
            if (doctorqualificationlist != null && doctorqualificationlist.Count > 0)
            {
                for (int d = 0; d < doctorqualificationlist.Count; d++)
                {
                    // Besides the ids, the college, year and display name are copied; the same
                    // catch-and-continue flag rule decides the result.
                    doctorqualification td = new doctorqualification();
                    td.doctorid = doctorqualificationlist[d].doctorid;
                    td.doctorqualificationid = doctorqualificationlist[d].doctorqualificationid;
                    td.qualificationid = doctorqualificationlist[d].qualificationid;
                    td.QualificationName = doctorqualificationlist[d].QualificationName;
                    td.college = doctorqualificationlist[d].college;
                    td.year = doctorqualificationlist[d].year;
                    td.refreshdatetime = doctorqualificationlist[d].refreshdatetime;
                    try
                    {
                        ApiConstants._gbconnection.Insert(td);
                        result = (d == 0) || result;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same pattern as InsertDoctorsAddress. The result is true only if every registration
        /// was inserted.
        /// </summary>
        public static bool Insertdoctorregistration(List<doctorregistration> doctorregistrationlist)
        {
            bool result = false;
            if (doctorregistrationlist != null && doctorregistrationlist.Count > 0)
            {
                for (int d = 0; d < doctorregistrationlist.Count; d++)
                {
                    // The council id and council name are copied separately, so the stored name is
                    // whatever the caller supplied.
                    doctorregistration td = new doctorregistration();
                    td.doctorid = doctorregistrationlist[d].doctorid;
                    td.doctorregistrationid = doctorregistrationlist[d].doctorregistrationid;
                    td.councilid = doctorregistrationlist[d].councilid;
                    td.registrationnumber = doctorregistrationlist[d].registrationnumber;
                    td.councilname = doctorregistrationlist[d].councilname;
                    td.refreshdatetime = doctorregistrationlist[d].refreshdatetime;
                    try
                    {
                        ApiConstants._gbconnection.Insert(td);
                        result = (d == 0) || result;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same pattern as InsertDoctorsAddress. The result is true only if every contact was
        /// inserted.
        /// </summary>
        public static bool InsertdoctorcontactDetails(List<doctorcontactdetails> doctorcontactdetailslist)
        {
            bool result = false;
            if (doctorcontactdetailslist != null && doctorcontactdetailslist.Count > 0)
            {
                for (int d = 0; d < doctorcontactdetailslist.Count; d++)
                {
                    // privacyid is copied with the number, so each stored contact keeps the
                    // privacy setting it arrived with.
                    doctorcontactdetails td = new doctorcontactdetails();
                    td.doctorid = doctorcontactdetailslist[d].doctorid;
                    td.doctorcontactdetailsid = doctorcontactdetailslist[d].doctorcontactdetailsid;
                    td.usercontacttypeid = doctorcontactdetailslist[d].usercontacttypeid;
                    td.UserContactTypeName = doctorcontactdetailslist[d].UserContactTypeName;
                    td.contactnumber = doctorcontactdetailslist[d].contactnumber;
                    td.privacyid = doctorcontactdetailslist[d].privacyid;
                    td.refreshdatetime = doctorcontactdetailslist[d].refreshdatetime;

                    try
                    {
                        ApiConstants._gbconnection.Insert(td);
                        result = (d == 0) || result;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts practice location and timing rows with the same loop and flag rule as the other
        /// insert methods. It returns false for a null or empty list and true only if every row was
        /// inserted. It also builds two display strings for each row instead of copying them from
        /// the source.
        /// </summary>
        public static bool InsertDoctorPraticeAndTimingsList(List<doctorpraticeandtimingslist> doctorpraticeandtimingslist)
        {
            bool result = false;
            if (doctorpraticeandtimingslist != null && doctorpraticeandtimingslist.Count > 0)
            {
                for (int d = 0; d < doctorpraticeandtimingslist.Count; d++)
                {
                    doctorpraticeandtimingslist dt = new doctorpraticeandtimingslist();
                    dt.PraticeAndTimingsID = doctorpraticeandtimingslist[d].PraticeAndTimingsID;
                    dt.DoctorID = doctorpraticeandtimingslist[d].DoctorID;
                    dt.State = doctorpraticeandtimingslist[d].State;
                    dt.District = doctorpraticeandtimingslist[d].District;
                    dt.SubDivision = doctorpraticeandtimingslist[d].SubDivision;
                    dt.CityTownVillage = doctorpraticeandtimingslist[d].CityTownVillage;
                    dt.Locality = doctorpraticeandtimingslist[d].Locality;
                    dt.Location = doctorpraticeandtimingslist[d].Location;
                    dt.FromWeekday = doctorpraticeandtimingslist[d].FromWeekday;
                    dt.ToWeekday = doctorpraticeandtimingslist[d].ToWeekday;
                    dt.Fromtime = doctorpraticeandtimingslist[d].Fromtime;
                    dt.FromAmPm = doctorpraticeandtimingslist[d].FromAmPm;
                    dt.EndTime = doctorpraticeandtimingslist[d].EndTime;
                    dt.EndAmPm = doctorpraticeandtimingslist[d].EndAmPm;
                    // The combined values come from the copy dt, so any FromTimeWithAP or
                    // EndTimeWithAP already on the source item is ignored. For example, Fromtime
                    // "9:30" and FromAmPm "AM" give "9:30 AM".
                    dt.FromTimeWithAP = dt.Fromtime + " " + dt.FromAmPm;
                    dt.EndTimeWithAP = dt.EndTime + " " + dt.EndAmPm;
                    dt.ConsultancyFee = doctorpraticeandtimingslist[d].ConsultancyFee;
                    dt.RefreshDateTime = doctorpraticeandtimingslist[d].RefreshDateTime;
                    try
                    {
                        ApiConstants._gbconnection.Insert(dt);
                        result = (d == 0) || result;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike the static helpers, this is an instance method. It reads the whole userdoctorlist
        /// table and returns a picker list with a placeholder entry first, followed by one entry
        /// per doctor in table order. Two stored doctors give three items.
        /// </summary>
        public List<MasterDataModel> getuserdoctorlistfromDBforReports()
        {
            List<MasterDataModel> DoctorsList = new List<MasterDataModel>();
            List<userdoctorlist> _userdoctorlistitemslist = new List<userdoctorlist>();
            _userdoctorlistitemslist = ApiConstants._gbconnection.Table<userdoctorlist>().ToList<userdoctorlist>();
            // The placeholder uses id 0, so callers can treat id 0 as "nothing chosen". This
            // relies on no real doctor having doctorid 0.
            MasterDataModel DoctorItem = new MasterDataModel();
            DoctorItem.id = 0;
            DoctorItem.title = "Select Doctor";
            DoctorsList.Add(DoctorItem);

            for (int i = 0; i < _userdoctorlistitemslist.Count; i++)
            {
                var itemlist = _userdoctorlistitemslist[i];

                DoctorItem = new MasterDataModel();
                DoctorItem.id = itemlist.doctorid;
                // The title is first name, a space, then last name. A null part concatenates as
                // empty text, so a missing first name leaves a leading space.
                DoctorItem.title = itemlist.doctorfirstname + " " + itemlist.doctorlastname;
                DoctorsList.Add(DoctorItem);
            }
            return DoctorsList;
        }

        /// <summary>
        /// Returns every attachment row whose prescriptionid matches, or an empty list when the
        /// prescription has none.
        /// </summary>
        public static List<uploadprescriptionattachments> getuserUploadPrescriptionAttachmentwithDId(int prescriptionid)
        {
            List<uploadprescriptionattachments> dctlist = new List<uploadprescriptionattachments>();
            dctlist = ApiConstants._gbconnection.Table<uploadprescriptionattachments>().Where(x => x.prescriptionid.Equals(prescriptionid)).ToList<uploadprescriptionattachments>();

            return dctlist;
        }

        /// <summary>
        /// Runs the same query as getuserUploadPrescriptionAttachmentwithDId, so both methods
        /// return the same rows for the same prescriptionid.
        /// </summary>
        public static List<uploadprescriptionattachments> GetPrescriptionPhotoswithDId(int prescriptionid)
        {
            List<uploadprescriptionattachments> dctlist = new List<uploadprescriptionattachments>();
            dctlist = ApiConstants._gbconnection.Table<uploadprescriptionattachments>().Where(x => x.prescriptionid.Equals(prescriptionid)).ToList<uploadprescriptionattachments>();

            return dctlist;
        }
    }
}
