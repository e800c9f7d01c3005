/*
 * Turns a list of doctor profiles from the web API models into rows of the local userdoctorlist
 * table and saves each row through the shared connection ApiConstants._gbconnection. For each item
 * it tidies the first name, builds a display name, fills optional text with empty strings, sets
 * several visibility flags and hides the contact number when privacy is "Me". A thumbnail, if
 * present, is written to a file under the given folder and its path is stored on the row. Each row
 * is inserted, and Update is tried if the insert throws. The returned status comes only from the
 * last item processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics.Contracts;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;

using CynoRex.Models.WebApiModelAsync;
namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices:CynoRex.Services.DataBase.DBInterfaces.IUserDoctorDBServices
    {

        /// <summary>
        /// Returns false at once for a null or empty list. FolderPath is used only for items that
        /// carry ThumbnailBytes. A null DoctorFirstName throws outside any try block, so it ends
        /// the whole call, and items after it are not saved.
        /// </summary>
        public static async Task<bool> InsertUserDoctorDetailsforAsyncstatic(IList<ObjDoctorProfileList> userdoctorlist, IFolder FolderPath)
        {
            // Each item overwrites this flag, so earlier items have no effect on what the method
            // returns.
            Boolean status = false;
            if (userdoctorlist != null && userdoctorlist.Count > 0)
            {
                // Every read of item n goes through userdoctorlist.ToList()[n]. ToList builds a
                // new list on each call, but it returns the same item n each time.
                for (int n = 0; n < userdoctorlist.Count; n++)
                {
                    // A new row object is made for each item, so no values carry over from one
                    // doctor to the next.
                    userdoctorlist Objuserdoctorlist = new userdoctorlist();
                    Objuserdoctorlist.doctorid = userdoctorlist.ToList()[n].DoctorID;
                    Objuserdoctorlist.MyDoctorsID = userdoctorlist.ToList()[n].MyDoctorsID;
                    Objuserdoctorlist.titleName = userdoctorlist.ToList()[n].TitleName;
                    Objuserdoctorlist.doctorfirstname = userdoctorlist.ToList()[n].DoctorFirstName;
                    Objuserdoctorlist.doctormiddlename = userdoctorlist.ToList()[n].DoctorMiddleName;
                    // doctorfirstname is set again by the title checks below, which work from the
                    // source DoctorFirstName.
                    Objuserdoctorlist.doctorlastname = userdoctorlist.ToList()[n].DoctorLastName;


                    // The checks run in order and stop at the first match, so a name containing
                    // "Dr." has "Dr." removed. A name starting with "Dr " or "dr " has that prefix
                    // removed, for example "Dr Asha" becomes "Asha". The checks for "Dr.", "Dr .",
                    // "dr." and "dr ." match a substring anywhere in the name.
                    // A null first name throws here.
                    if (userdoctorlist.ToList()[n].DoctorFirstName.Contains("Dr."))
                    {
                        // Replace removes every occurrence and leaves any surrounding spaces in
                        // place. For example, "Dr. Asha" becomes " Asha" with a leading space.
                        Objuserdoctorlist.doctorfirstname = userdoctorlist.ToList()[n].DoctorFirstName.Replace("Dr.", "");
                    }
                    else if (userdoctorlist.ToList()[n].DoctorFirstName.Contains("Dr ."))
                    {
                        Objuserdoctorlist.doctorfirstname = userdoctorlist.ToList()[n].DoctorFirstName.Replace("Dr .", "");
                    }
                    else if (userdoctorlist.ToList()[n].DoctorFirstName.StartsWith("Dr "))
                    {
                        // The prefix checks are case-sensitive, so "DR Asha" matches none of them
                        // and falls through unchanged.
                        Objuserdoctorlist.doctorfirstname = userdoctorlist.ToList()[n].DoctorFirstName.Substring(3);
                    }
                    else if (userdoctorlist.ToList()[n].DoctorFirstName.StartsWith("dr "))
                    {
                        Objuserdoctorlist.doctorfirstname = userdoctorlist.ToList()[n].DoctorFirstName.Substring(3);
                    }
                    else if (userdoctorlist.ToList()[n].DoctorFirstName.Contains("dr."))
                    {
                        // The lowercase forms are replaced with a single space, not removed. For
                        // example, "dr.Asha" becomes " Asha".
                        Objuserdoctorlist.doctorfirstname = userdoctorlist.ToList()[n].DoctorFirstName.Replace("dr.", " ");
                    }
                    else if (userdoctorlist.ToList()[n].DoctorFirstName.Contains("dr ."))
                    {
                        Objuserdoctorlist.doctorfirstname = userdoctorlist.ToList()[n].DoctorFirstName.Replace("dr .", " ");
                    }
                    else
                    {
                        Objuserdoctorlist.doctorfirstname = userdoctorlist.ToList()[n].DoctorFirstName;
                    }
        
                       // The middle name is used only when it is not null, not empty and not the
                       // literal text "null". With first "Asha", middle "K" and last "Rao", the
                       // name is "Asha K Rao". Without a middle name it is "Asha Rao". A null last
                       // name adds nothing after the space, since string concatenation treats null
                       // as empty.
                       if (userdoctorlist.ToList()[n].DoctorMiddleName != null && userdoctorlist.ToList()[n].DoctorMiddleName != "" && userdoctorlist.ToList()[n].DoctorMiddleName != "null")
                       {
                           Objuserdoctorlist.doctorusername = Objuserdoctorlist.doctorfirstname + " " + userdoctorlist.ToList()[n].DoctorMiddleName + " " + userdoctorlist.ToList()[n].DoctorLastName;
                       }
                       else
                       {
                           Objuserdoctorlist.doctorusername = Objuserdoctorlist.doctorfirstname + " " + userdoctorlist.ToList()[n].DoctorLastName;
                       }

                    Objuserdoctorlist.emailid = userdoctorlist.ToList()[n].EmailID;
                    Objuserdoctorlist.genderName = userdoctorlist.ToList()[n].GenderName;
                    Objuserdoctorlist.photopath = userdoctorlist.ToList()[n].PhotoPath;
                    Objuserdoctorlist.HospitalOrClinic = userdoctorlist.ToList()[n].HospitalOrClinic;
                    Objuserdoctorlist.IsDeleted = userdoctorlist.ToList()[n].IsDeleted;
                    Objuserdoctorlist.titleid = userdoctorlist.ToList()[n].TitleID;
                    Objuserdoctorlist.ConnectionStatusID = userdoctorlist.ToList()[n].ConnectionStatusID;
                    Objuserdoctorlist.ConnectionStatusName = userdoctorlist.ToList()[n].ConnectionStatusName;
                    Objuserdoctorlist.GooglePlaceID = userdoctorlist.ToList()[n].GooglePlaceID;
                    Objuserdoctorlist.Createdby = userdoctorlist.ToList()[n].Createdby;

                    // A null or empty specialization text is stored as "", so later code never
                    // sees null here.
                    if (userdoctorlist.ToList()[n].Specializationtext != "" && userdoctorlist.ToList()[n].Specializationtext != null)
                    {

                        Objuserdoctorlist.Specializationtext = userdoctorlist.ToList()[n].Specializationtext;
                    }
                    else
                    {
                        Objuserdoctorlist.Specializationtext = "";
                    }

                    // The connection status is shown only when the copied ConnectionStatusName has
                    // text.
                    if (Objuserdoctorlist.ConnectionStatusName != "" && Objuserdoctorlist.ConnectionStatusName != null)
                    {
                        Objuserdoctorlist.ConnStatusVisible = Boolean.Parse("true");
                    }
                    else
                    {
                        Objuserdoctorlist.ConnStatusVisible = Boolean.Parse("false");
                    }







                    // A failure anywhere in this block is swallowed. The row is then saved without
                    // a picture path, and the loop goes on to the next fields.
                    try
                    {
                        if (userdoctorlist.ToList()[n].ThumbnailBytes != null)
                        {
                            // The bytes go through PCLHsFileSystem into FolderPath under the
                            // "UserDoctorsPic" name, and the path it returns is what the row
                            // keeps.
                            string userdoctorspicFilePath = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, userdoctorlist.ToList()[n].ThumbnailBytes, "UserDoctorsPic");
                            Objuserdoctorlist.userdoctorspicFilePath = userdoctorspicFilePath;
                        }
                        else
                        {

                            // Without thumbnail bytes the row points at the "res:uname_icon"
                            // reference instead of a stored file.
                            Objuserdoctorlist.userdoctorspicFilePath =  string.Format("res:uname_icon");
                            Objuserdoctorlist.ThumbnailBytes = Convert.FromBase64String(string.Empty);
                        }

                       
                    }
                    catch (Exception e)
                    {
                        // The exception is read but not logged or rethrown.
                        e.ToString();
                    }

                    // contactNumber and contactNumber_D both take MobileNumber. Only contactNumber
                    // is cleared by the privacy check further down, so contactNumber_D keeps the
                    // number.
                    Objuserdoctorlist.contactNumber = userdoctorlist.ToList()[n].MobileNumber;
                    Objuserdoctorlist.SpecializationID = userdoctorlist.ToList()[n].SpecializationID;
                    Objuserdoctorlist.specilizationname = userdoctorlist.ToList()[n].SpecilizationName;
                    Objuserdoctorlist.Rating = userdoctorlist.ToList()[n].Rating;
                    Objuserdoctorlist.DoctorPrivacy = userdoctorlist.ToList()[n].Privacy;
                    Objuserdoctorlist.Locality = userdoctorlist.ToList()[n].Locality;
                    Objuserdoctorlist.consultancyfee = userdoctorlist.ToList()[n].ConsultancyFee;
                    Objuserdoctorlist.contactNumber_D = userdoctorlist.ToList()[n].MobileNumber;

                    Objuserdoctorlist.Experience = userdoctorlist.ToList()[n].DoctorTotalExperience;
                    Objuserdoctorlist.CommunicationTypeName = userdoctorlist.ToList()[n].CommunicationTypeName;
                    Objuserdoctorlist.CommunicationTypeID = userdoctorlist.ToList()[n].CommunicationTypeID;
                    Objuserdoctorlist.CommunicationOfferingTypeID = userdoctorlist.ToList()[n].CommunicationOfferingTypeID;
                    Objuserdoctorlist.CommunicationSLAID = userdoctorlist.ToList()[n].CommunicationSLAID;
                    // Availability and fee are stored on the row as text by calling ToString on
                    // the source values.
                    Objuserdoctorlist.CommunicationAvalibility = userdoctorlist.ToList()[n].CommunicationAvalibility.ToString();
                    Objuserdoctorlist.CommunicationFee = userdoctorlist.ToList()[n].CommunicationFee.ToString();
                    Objuserdoctorlist.isHs = userdoctorlist.ToList()[n].IsHS;
                    Objuserdoctorlist.DoctorDescription = userdoctorlist.ToList()[n].DoctorDetails;
                    Objuserdoctorlist.GovtRegNo = userdoctorlist.ToList()[n].GovtRegNo;

                    try
                    {
                        // For the specialization "Others" the row shows the free-text
                        // Specializationtext instead. A null SpecilizationName is not "Others", so
                        // DocSpecialization then becomes null.
                        if (userdoctorlist.ToList()[n].SpecilizationName != "Others")
                        {
                            Objuserdoctorlist.DocSpecialization = userdoctorlist.ToList()[n].SpecilizationName;
                        }
                        else
                        {
                            Objuserdoctorlist.DocSpecialization = userdoctorlist.ToList()[n].Specializationtext;
                        }
                    }
                    catch (Exception exs)
                    {
                        exs.Message.ToString();
                        Objuserdoctorlist.DocSpecialization = userdoctorlist.ToList()[n].SpecilizationName;
                    }


                    // The flag is true only when the specialization name is not null, not empty
                    // and not the text "null".
                    if (userdoctorlist.ToList()[n].SpecilizationName != "" && userdoctorlist.ToList()[n].SpecilizationName != null && userdoctorlist.ToList()[n].SpecilizationName != "null")
                    {
                       
                        Objuserdoctorlist.SpecialiVisible = Boolean.Parse("true");
                    }
                    else
                    {
                        Objuserdoctorlist.SpecialiVisible = Boolean.Parse("false");
                    }

                    // Rating is compared as a string, and the star display is on only when it
                    // holds real text.
                    if (userdoctorlist.ToList()[n].Rating != null && userdoctorlist.ToList()[n].Rating != "" && userdoctorlist.ToList()[n].Rating != "null")
                    {

                        Objuserdoctorlist.StarVisible = Boolean.Parse("true");
                    }
                    else
                    {
                        Objuserdoctorlist.StarVisible = Boolean.Parse("false");
                    }


                    try
                    {
                        // A missing URL, whether null, empty or the text "null", is stored as "".
                        // The same "" is also assigned to TwitterUrl on the item read through
                        // ToList()[n].
                        if (userdoctorlist.ToList()[n].TwitterUrl != null && userdoctorlist.ToList()[n].TwitterUrl != "" && userdoctorlist.ToList()[n].TwitterUrl != "null")
                        {
                            Objuserdoctorlist.TwitterUrl = userdoctorlist.ToList()[n].TwitterUrl;
                        }
                        else
                        {
                            userdoctorlist.ToList()[n].TwitterUrl = "";
                            Objuserdoctorlist.TwitterUrl = "";
                        }
                    }
                    catch (Exception exstwiter)
                    {
                        exstwiter.Message.ToString();
                        Objuserdoctorlist.TwitterUrl = "";
                    }
                   

                    try
                    {
                        // The Facebook URL follows the same rule as the Twitter URL: null, "null"
                        // and "" all become "" on both the row and the item.
                        if (userdoctorlist.ToList()[n].FacebookUrl != null && userdoctorlist.ToList()[n].FacebookUrl != "null" && userdoctorlist.ToList()[n].FacebookUrl != "")
                        {
                            Objuserdoctorlist.FacebookUrl = userdoctorlist.ToList()[n].FacebookUrl;
                        }
                        else
                        {
                            userdoctorlist.ToList()[n].FacebookUrl = "";
                            Objuserdoctorlist.FacebookUrl = "";
                        }
                    }
                    catch (Exception exsfbk)
                    {
                        exsfbk.Message.ToString();
                        Objuserdoctorlist.FacebookUrl = "";
                    }

                 

                    try
                    {
                        // The LinkedIn URL is handled like the other social links, with ""
                        // standing in for every missing form.
                        if (userdoctorlist.ToList()[n].LinkedinUrl != null && userdoctorlist.ToList()[n].LinkedinUrl != "null" && userdoctorlist.ToList()[n].LinkedinUrl != "")
                        {
                            Objuserdoctorlist.LinkedinUrl = userdoctorlist.ToList()[n].LinkedinUrl;
                        }
                        else
                        {
                            userdoctorlist.ToList()[n].LinkedinUrl = "";
                            Objuserdoctorlist.LinkedinUrl = "";
                        }
                    }
                    catch (Exception exslinkdn)
                    {
                        exslinkdn.Message.ToString();
                        Objuserdoctorlist.LinkedinUrl = "";
                    }
                    

                    try
                    {
                        // Only null and "" are normalized here. The literal text "null" is kept as
                        // given, unlike in the URL checks.
                        if (userdoctorlist.ToList()[n].CommunicationSLAname != null && userdoctorlist.ToList()[n].CommunicationSLAname != "")
                        {
                            Objuserdoctorlist.CommunicationSLAname = userdoctorlist.ToList()[n].CommunicationSLAname;
                        }
                        else
                        {
                            Objuserdoctorlist.CommunicationSLAname = "";
                        }
                    }
                    catch (Exception exsslanm)
                    {
                        exsslanm.Message.ToString();
                        Objuserdoctorlist.CommunicationSLAname = "";
                    }


                    try
                    {
                        // The offering type name is normalized like the SLA name, and an exception
                        // also yields "".
                        if (userdoctorlist.ToList()[n].CommunicationOfferingTypeName != null && userdoctorlist.ToList()[n].CommunicationOfferingTypeName != "")
                        {
                            Objuserdoctorlist.CommunicationOfferingTypeName = userdoctorlist.ToList()[n].CommunicationOfferingTypeName;
                        }
                        else
                        {
                            Objuserdoctorlist.CommunicationOfferingTypeName = "";
                        }
                    }
                    catch (Exception exscommoffrType)
                    {
                        exscommoffrType.Message.ToString();
                        Objuserdoctorlist.CommunicationOfferingTypeName = "";
                    } 


                    // IsUserDocotor gets "Yes" or "No". If IsHS is neither true nor false, for
                    // example a null nullable value, the row keeps its default.
                    if (userdoctorlist.ToList()[n].IsHS == true)
                    {
                        Objuserdoctorlist.IsUserDocotor = "Yes";
                    }
                    else if (userdoctorlist.ToList()[n].IsHS == false)
                    {
                        Objuserdoctorlist.IsUserDocotor = "No";
                    }

                    



                    // Privacy "Me" blanks contactNumber before MobileNumber is built below.
                    // MobileNumber then holds only the country code, so CountryCode "91" gives
                    // MobileNumber "91".
                    if (Objuserdoctorlist.DoctorPrivacy == "Me")
                    {
                        Objuserdoctorlist.contactNumber = "";
                    }

                    Objuserdoctorlist.CountryID = userdoctorlist.ToList()[n].CountryID;


                    try
                    {
                        // A null or empty country code becomes "" on the row, and "" is also
                        // assigned to CountryCode on the item read through ToList()[n]. The
                        // concatenation below then adds nothing in front of the number.
                        if (userdoctorlist.ToList()[n].CountryCode != null && userdoctorlist.ToList()[n].CountryCode != "")
                        {
                            Objuserdoctorlist.CountryCode = userdoctorlist.ToList()[n].CountryCode.ToString();
                        }
                        else
                        {
                            userdoctorlist.ToList()[n].CountryCode = "";
                            Objuserdoctorlist.CountryCode = "";
                        }
                    }
                    catch (Exception exs)
                    {
                        exs.Message.ToString();
                        Objuserdoctorlist.CountryCode = "";
                    }


                    // The two strings are joined with no separator. For example, CountryCode "91"
                    // and contactNumber "12345" give "9112345".
                    Objuserdoctorlist.MobileNumber =Objuserdoctorlist.CountryCode + Objuserdoctorlist.contactNumber;
                    try
                    {
                        // Any exception from Insert makes the code try Update with the same row
                        // object. status ends true if either call succeeds and false if both
                        // throw.
                        ApiConstants._gbconnection.Insert(Objuserdoctorlist);
                        status = true;
                    }
                    catch (Exception e1)
                    {
                        status = false;

                        try
                        {
                            ApiConstants._gbconnection.Update(Objuserdoctorlist);
                            status = true;
                        }
                        catch (Exception e2)
                        {
                            status = false;
                        }
                    }

                }
            }
            // The value is false for a null or empty list. Otherwise it is the save result of the
            // final item only.
            return status;
        }



    }
}
