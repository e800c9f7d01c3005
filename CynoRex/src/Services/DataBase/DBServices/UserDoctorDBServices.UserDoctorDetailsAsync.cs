/*
 * Converts a list of doctor profiles from the web API into local `userdoctorlist` table rows and
 * writes each one through the shared `ApiConstants._gbconnection`. Each row is built from the
 * input item in a fixed order. Name fields are cleaned first, then text fields are normalized to
 * "" and display flags are derived. Next a thumbnail file is stored or a placeholder is set,
 * contact fields are filled, and the row is inserted, falling back to an update when the insert
 * throws. Some empty link and country-code values are also written back onto the input items.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CynoRex.Services.DataBase.DBServices
{
    public partial class UserDoctorDBServices : IUserDoctorDBServices
    {

        /// <summary>
        /// Returns true only if the last doctor in the list was inserted or updated. An earlier row
        /// that fails both writes does not change the result. A null or empty list returns false
        /// and writes nothing. `FolderPath` is only used as the folder where thumbnail image files
        /// are stored.
        /// </summary>
        public async Task<bool> InsertUserDoctorDetailsforAsync(IList<ObjDoctorProfileList> userdoctorlist, IFolder FolderPath)
        {
            bool Status = false;
            // The null check must come before Count, so a null list skips the loop instead of
            // throwing.
            if (userdoctorlist != null && userdoctorlist.Count > 0)
            {
                for (int i = 0; i < userdoctorlist.Count; i++)
                {
                    // A fresh row object is built on every pass, so no value from the previous
                    // doctor can leak into the next row.
                    Tables.userdoctorlist tbluserdoctorlist = new Tables.userdoctorlist();

                    tbluserdoctorlist.doctorid = userdoctorlist.ToList()[i].DoctorID;
                    tbluserdoctorlist.MyDoctorsID = userdoctorlist.ToList()[i].MyDoctorsID;
                    tbluserdoctorlist.titleName = userdoctorlist.ToList()[i].TitleName;
                    tbluserdoctorlist.doctorfirstname = userdoctorlist.ToList()[i].DoctorFirstName;
                    tbluserdoctorlist.doctormiddlename = userdoctorlist.ToList()[i].DoctorMiddleName;
                    tbluserdoctorlist.doctorlastname = userdoctorlist.ToList()[i].DoctorLastName;

                    // DoctorFirstName is dereferenced outside any try. A null first name throws
                    // out of the method, and rows already inserted for earlier doctors stay in the
                    // database. The dotted forms use Replace, which removes every occurrence in the
                    // name, not only a leading title. A name starting with "Dr " or "dr " has that
                    // prefix removed, so "Dr Anu" becomes "Anu".
                    if (userdoctorlist.ToList()[i].DoctorFirstName.Contains("Dr."))
                    {
                        // Only the first matching branch runs, and "Dr." is tested before the
                        // space forms. Example: "Dr. Anu" becomes " Anu", keeping the space that
                        // followed the dot.
                        tbluserdoctorlist.doctorfirstname = userdoctorlist.ToList()[i].DoctorFirstName.Replace("Dr.", "");
                    }
                    else if (userdoctorlist.ToList()[i].DoctorFirstName.Contains("Dr ."))
                    {
                        tbluserdoctorlist.doctorfirstname = userdoctorlist.ToList()[i].DoctorFirstName.Replace("Dr .", "");
                    }
                    else if (userdoctorlist.ToList()[i].DoctorFirstName.StartsWith("Dr ", StringComparison.Ordinal))
                    {
                        tbluserdoctorlist.doctorfirstname = userdoctorlist.ToList()[i].DoctorFirstName.Substring(3);
                    }
                    else if (userdoctorlist.ToList()[i].DoctorFirstName.StartsWith("dr ", StringComparison.Ordinal))
                    {
                        tbluserdoctorlist.doctorfirstname = userdoctorlist.ToList()[i].DoctorFirstName.Substring(3);
                    }
                    else if (userdoctorlist.ToList()[i].DoctorFirstName.Contains("dr."))
                    {
                        // The lowercase dotted forms are replaced with a space rather than
                        // removed. Example: "dr.Anu" becomes " Anu", and "dr. Anu" becomes two
                        // spaces before "Anu".
                        tbluserdoctorlist.doctorfirstname = userdoctorlist.ToList()[i].DoctorFirstName.Replace("dr.", " ");
                    }
                    else if (userdoctorlist.ToList()[i].DoctorFirstName.Contains("dr ."))
                    {
                        tbluserdoctorlist.doctorfirstname = userdoctorlist.ToList()[i].DoctorFirstName.Replace("dr .", " ");
                    }
                    else
                    {
                        // This branch keeps the first name unchanged, matching the value copied
                        // earlier from the input.
                        tbluserdoctorlist.doctorfirstname = userdoctorlist.ToList()[i].DoctorFirstName;
                    }
                    // The display name uses the cleaned first name, not the raw one. A middle name
                    // that is null, empty or the literal text "null" is skipped. Example: first
                    // "Dr Anu", middle "null", last "Rao" gives "Anu Rao".
                    if ((userdoctorlist.ToList()[i].DoctorMiddleName != null && userdoctorlist.ToList()[i].DoctorMiddleName != "" && userdoctorlist.ToList()[i].DoctorMiddleName != "null"))
                    {
                        tbluserdoctorlist.doctorusername = tbluserdoctorlist.doctorfirstname + " " + userdoctorlist.ToList()[i].DoctorMiddleName + " " + userdoctorlist.ToList()[i].DoctorLastName;
                    }
                    else
                    {
                        tbluserdoctorlist.doctorusername = tbluserdoctorlist.doctorfirstname + " " + userdoctorlist.ToList()[i].DoctorLastName;
                    }
                    tbluserdoctorlist.emailid = userdoctorlist.ToList()[i].EmailID;
                    tbluserdoctorlist.genderName = userdoctorlist.ToList()[i].GenderName;
                    tbluserdoctorlist.photopath = userdoctorlist.ToList()[i].PhotoPath;
                    tbluserdoctorlist.HospitalOrClinic = userdoctorlist.ToList()[i].HospitalOrClinic;
                    tbluserdoctorlist.IsDeleted = userdoctorlist.ToList()[i].IsDeleted;
                    tbluserdoctorlist.titleid = userdoctorlist.ToList()[i].TitleID;
                    tbluserdoctorlist.ConnectionStatusID = userdoctorlist.ToList()[i].ConnectionStatusID;
                    tbluserdoctorlist.ConnectionStatusName = userdoctorlist.ToList()[i].ConnectionStatusName;
                    tbluserdoctorlist.GooglePlaceID = userdoctorlist.ToList()[i].GooglePlaceID;
                    tbluserdoctorlist.Createdby = userdoctorlist.ToList()[i].Createdby;
                    // A null specialization text is stored as "", so the row never holds null
                    // here.
                    if (userdoctorlist.ToList()[i].Specializationtext != "" && userdoctorlist.ToList()[i].Specializationtext != null)
                    {
                        tbluserdoctorlist.Specializationtext = userdoctorlist.ToList()[i].Specializationtext;
                    }
                    else
                    {
                        tbluserdoctorlist.Specializationtext = "";
                    }

                    // The connection-status label is shown only when a status name is present.
                    if (tbluserdoctorlist.ConnectionStatusName != "" && tbluserdoctorlist.ConnectionStatusName != null)
                    {
                        tbluserdoctorlist.ConnStatusVisible = true;
                    }
                    else
                    {
                        tbluserdoctorlist.ConnStatusVisible = false;
                    }

                    try
                    {
                        // When bytes are present, they are saved as a file under the
                        // "UserDoctorsPic" name in `FolderPath`, and the returned path is stored.
                        // In this branch the row's own ThumbnailBytes is not assigned.
                        if (userdoctorlist.ToList()[i].ThumbnailBytes != null)
                        {
                            var results = await PCLHsFileSystem.StoreThumbnailImagesFile_Bytes(FolderPath, userdoctorlist.ToList()[i].ThumbnailBytes, "UserDoctorsPic");
                            tbluserdoctorlist.userdoctorspicFilePath = results;
                        }
                        else
                        {
                            // Without bytes, the row points at the "res:uname_icon" resource, and
                            // ThumbnailBytes becomes an empty array, since decoding an empty
                            // Base64 string yields zero bytes.
                            tbluserdoctorlist.userdoctorspicFilePath = string.Format("res:uname_icon");
                            tbluserdoctorlist.ThumbnailBytes=Convert.FromBase64String("");
                        }
                    }
                    catch (Exception ex1)
                    {
                        // If storing the image throws, the exception is dropped and the row is
                        // still written. In that case userdoctorspicFilePath keeps whatever value
                        // the new row object already had.
                        var msg = ex1.ToString();
                    }

                      // contactNumber may be blanked later by the privacy rule. contactNumber_D,
                      // set a few lines below from the same source, keeps the raw number.
                      tbluserdoctorlist.contactNumber = userdoctorlist.ToList()[i].MobileNumber;
                        tbluserdoctorlist.SpecializationID = userdoctorlist.ToList()[i].SpecializationID;
                        tbluserdoctorlist.specilizationname = userdoctorlist.ToList()[i].SpecilizationName;
                        tbluserdoctorlist.Rating = userdoctorlist.ToList()[i].Rating;
                        tbluserdoctorlist.DoctorPrivacy = userdoctorlist.ToList()[i].Privacy;
                        tbluserdoctorlist.Locality = userdoctorlist.ToList()[i].Locality;
                        tbluserdoctorlist.consultancyfee = userdoctorlist.ToList()[i].ConsultancyFee;
                        tbluserdoctorlist.contactNumber_D = userdoctorlist.ToList()[i].MobileNumber;
                        tbluserdoctorlist.Experience = userdoctorlist.ToList()[i].DoctorTotalExperience;
                        tbluserdoctorlist.CommunicationTypeName = userdoctorlist.ToList()[i].CommunicationTypeName;
                        tbluserdoctorlist.CommunicationTypeID = userdoctorlist.ToList()[i].CommunicationTypeID;
                        tbluserdoctorlist.CommunicationOfferingTypeID = userdoctorlist.ToList()[i].CommunicationOfferingTypeID;
                        tbluserdoctorlist.CommunicationSLAID = userdoctorlist.ToList()[i].CommunicationSLAID;
                        // The availability and fee values are stored as their string forms.
                        tbluserdoctorlist.CommunicationAvalibility = userdoctorlist.ToList()[i].CommunicationAvalibility.ToString();
                        tbluserdoctorlist.CommunicationFee = userdoctorlist.ToList()[i].CommunicationFee.ToString();
                        tbluserdoctorlist.isHs = userdoctorlist.ToList()[i].IsHS;
                        tbluserdoctorlist.DoctorDescription = userdoctorlist.ToList()[i].DoctorDetails;
                        tbluserdoctorlist.GovtRegNo = userdoctorlist.ToList()[i].GovtRegNo;

                    try
                    {
                        // The exact label "Others" means the doctor's own free-text specialization
                        // is shown instead of the catalogue name. This reads the raw input text,
                        // which may be null, not the "" normalized above.
                        if (userdoctorlist.ToList()[i].SpecilizationName != "Others")
                        {
                            tbluserdoctorlist.DocSpecialization = userdoctorlist.ToList()[i].SpecilizationName;
                        }
                        else
                        {
                            tbluserdoctorlist.DocSpecialization = userdoctorlist.ToList()[i].Specializationtext;
                        }
                    }
                    catch (Exception set)
                    {
                        set.Message.ToString();
                        tbluserdoctorlist.DocSpecialization = userdoctorlist.ToList()[i].SpecilizationName;
                    }

                    // The specialization flag treats null, "" and the literal "null" as missing.
                    if (userdoctorlist.ToList()[i].SpecilizationName != "" && userdoctorlist.ToList()[i].SpecilizationName != null && userdoctorlist.ToList()[i].SpecilizationName != "null")
                        {
                            tbluserdoctorlist.SpecialiVisible = true;
                        }
                        else
                        {
                            tbluserdoctorlist.SpecialiVisible = false;
                        }

                        // Rating is compared as text, so the star display depends only on whether
                        // a rating string is present, not on its value.
                        if ((userdoctorlist.ToList()[i].Rating != null && userdoctorlist.ToList()[i].Rating != "" && userdoctorlist.ToList()[i].Rating != "null"))
                        {
                            tbluserdoctorlist.StarVisible = true;
                        }
                        else
                        {
                            tbluserdoctorlist.StarVisible = false;
                        }


                        try
                        {
                            // A missing link means null, "" or the literal "null". It is turned
                            // into "" on both the stored row and the input item, so callers that
                            // reuse the list see the same normalized value.
                            if (userdoctorlist.ToList()[i].TwitterUrl == null || userdoctorlist.ToList()[i].TwitterUrl == "" || userdoctorlist.ToList()[i].TwitterUrl == "null")
                            {
                                userdoctorlist.ToList()[i].TwitterUrl = "";
                                tbluserdoctorlist.TwitterUrl = "";
                            }
                            else
                            {
                                tbluserdoctorlist.TwitterUrl = userdoctorlist.ToList()[i].TwitterUrl;
                            }
                        }
                        catch (Exception itr)
                        {
                            itr.Message.ToString();
                            tbluserdoctorlist.TwitterUrl = "";
                        }


                        try
                        {
                            // This applies the same three-way missing test and write-back as the
                            // Twitter link.
                            if (userdoctorlist.ToList()[i].FacebookUrl == null || userdoctorlist.ToList()[i].FacebookUrl == "null" || userdoctorlist.ToList()[i].FacebookUrl == "")
                            {
                                userdoctorlist.ToList()[i].FacebookUrl = "";
                                tbluserdoctorlist.FacebookUrl = "";
                            }
                            else
                            {
                                tbluserdoctorlist.FacebookUrl = userdoctorlist.ToList()[i].FacebookUrl;
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            tbluserdoctorlist.FacebookUrl = "";
                        }


                        try
                        {
                            // This applies the same three-way missing test and write-back as the
                            // other social links.
                            if (userdoctorlist.ToList()[i].LinkedinUrl == null || userdoctorlist.ToList()[i].LinkedinUrl == "null" || userdoctorlist.ToList()[i].LinkedinUrl == "")
                            {
                                userdoctorlist.ToList()[i].LinkedinUrl = "";
                                tbluserdoctorlist.LinkedinUrl = "";
                            }
                            else
                            {
                                tbluserdoctorlist.LinkedinUrl = userdoctorlist.ToList()[i].LinkedinUrl;
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            tbluserdoctorlist.LinkedinUrl = "";
                        }

                        try
                        {
                            // Unlike the links, the SLA name treats only null and "" as missing. A
                            // literal "null" string is stored as it is.
                            if (userdoctorlist.ToList()[i].CommunicationSLAname != null && userdoctorlist.ToList()[i].CommunicationSLAname != "")
                            {
                                tbluserdoctorlist.CommunicationSLAname = userdoctorlist.ToList()[i].CommunicationSLAname;
                            }
                            else
                            {
                                tbluserdoctorlist.CommunicationSLAname = "";
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            tbluserdoctorlist.CommunicationSLAname = "";
                        }


                        try
                        {
                            // This uses the same null-or-empty rule as the SLA name, without the
                            // literal "null" case.
                            if (userdoctorlist.ToList()[i].CommunicationOfferingTypeName != null && userdoctorlist.ToList()[i].CommunicationOfferingTypeName != "")
                            {
                                tbluserdoctorlist.CommunicationOfferingTypeName = userdoctorlist.ToList()[i].CommunicationOfferingTypeName;
                            }
                            else
                            {
                                tbluserdoctorlist.CommunicationOfferingTypeName = "";
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                            tbluserdoctorlist.CommunicationOfferingTypeName = "";
                        }



                        // IsUserDocotor stores "Yes" or "No" text taken from IsHS. The exact
                        // comparisons with true and false decide which one is written.
                        if (userdoctorlist.ToList()[i].IsHS == true)
                        {
                            tbluserdoctorlist.IsUserDocotor = "Yes";
                        }
                        else if (userdoctorlist.ToList()[i].IsHS == false)
                        {
                            tbluserdoctorlist.IsUserDocotor = "No";
                        }

                        // A privacy value of exactly "Me" hides the contact number on this row.
                        // That blank then flows into MobileNumber below.
                        if (tbluserdoctorlist.DoctorPrivacy == "Me")
                        {
                            tbluserdoctorlist.contactNumber = "";
                        }

                        tbluserdoctorlist.CountryID = userdoctorlist.ToList()[i].CountryID;





                    try
                    {
                        // A null or empty code is stored as "" on both the row and the input item.
                        // That way the concatenation below adds nothing in front of the number.
                        if (userdoctorlist.ToList()[i].CountryCode == null || userdoctorlist.ToList()[i].CountryCode == "")
                        {
                            userdoctorlist.ToList()[i].CountryCode = "";
                            tbluserdoctorlist.CountryCode = "";
                        }
                        else
                        {
                            tbluserdoctorlist.CountryCode = userdoctorlist.ToList()[i].CountryCode.ToString();
                        }
                    }
                    catch (Exception ew)
                    {
                        ew.Message.ToString();
                        tbluserdoctorlist.CountryCode = "";
                    }
                    // The code and number are joined with no separator. Example: "+91" and "98765"
                    // give "+9198765". Under "Me" privacy the result is just "+91". With no code,
                    // it is the bare number.
                    tbluserdoctorlist.MobileNumber = tbluserdoctorlist.CountryCode + tbluserdoctorlist.contactNumber;

                    try
                    {
                        // Insert is tried first. If it throws for any reason, the same row is
                        // passed to Update. Status reflects whichever write succeeded for this
                        // doctor and is overwritten on the next pass.
                        ApiConstants._gbconnection.Insert(tbluserdoctorlist);
                        Status = true;
                    }
                    catch (Exception)
                    {
                        Status = false;
                        try
                        {
                            ApiConstants._gbconnection.Update(tbluserdoctorlist);
                            Status = true;
                        }
                        catch (Exception)
                        {
                            // When both writes fail, the loop still continues with the next
                            // doctor. Only the final doctor's outcome reaches the return value.
                            Status = false;
                        }
                    }
                }

            }
            // An empty or null input leaves Status at its initial false.
            return Status;
        }



    }
}
