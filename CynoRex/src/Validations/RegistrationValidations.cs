/*
 * Checks registration, profile-edit, connection, search and favourite-address inputs, each
 * returning a message built by nested checks so only the first failing field is reported. An empty
 * string means success for most methods, but ReportSearchValidation returns "Entered" and
 * PrescriptionSearchValidation returns a message on every path. Email matching uses Java regex
 * classes, so it needs the Android Java bindings.
 */
using CynoRex.Models;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Validations
{
	class RegistrationValidations
	{
		
		/// <summary>
		/// Checks title, first name, contact number, country and language in that order; the email
		/// is matched only when non-empty, so a blank email passes.
		/// </summary>
		public static string RegValidation(FamilyDetails ObjRegDetails)
		{
			string message="";
		 
			if (ObjRegDetails.TitleID > 0)
			{
			if (ObjRegDetails.FirstName != "")
				{
                  // A 9-character number fails, and a null one passes the first test and then
                  // throws on Length.
                  if (ObjRegDetails.ContactNumber != "" && ObjRegDetails.ContactNumber.Length >= 10)
                   {
					{
						if (ObjRegDetails.CountryId != 0)
						{
                            if(ObjRegDetails.LanguageID>0)
                            {
                                if(ObjRegDetails.EmailID != "")
                                {
                                    if(emailValidator(ObjRegDetails.EmailID))
                                    {
                                        message = "";
                                    }
                                    else{
                                        message = "Invalid EmailID";
                                        return message;
                                    }
                                }
                            }
                            else{
                                message = "Please Select Language";
                            }
						}
						else
						{
							message = "Please Select Countrycode";
						}

					}
				}
				else
				{
					message = "Please Enter Valid Phone Number";
				}
			}
			else
			{
				message = "Please Enter Name";
			}

		}
		else
		{
			message = "Please Select Title";
		}
		return message;

        }

        public static bool emailValidator(string email)
        {
            return Java.Util.Regex.Pattern.Compile("^[_A-Za-z0-9-]+(\\.[_A-Za-z0-9-]+)*@[A-Za-z0-9]+(\\.[A-Za-z0-9]+)*(\\.[A-Za-z]{2,})$").Matcher(email).Matches();
            
        }
		public static string ExistingMyConnectionsValidation(myconnections ObjRegDetails)
		{
			string message = "";

			// Needs exactly 10 characters, so an 11-character number fails too.
			if (ObjRegDetails.contactnumber != "" && ObjRegDetails.contactnumber.Length == 10)
			{
				message = "";
			}
			else
			{
				message = "Please Enter Mobile NUmber";
			}
			return message;

		}

		public static string ReportSearchValidation(myreports ObjDoctorSearch)
		{
			string message="";
		   
			// Any one filter that is set yields "Entered"; only when all five are empty is the
			// prompt returned.
			if (ObjDoctorSearch.DiagnosticCenterId == 0)
			{
				if (ObjDoctorSearch.FromDate == "" || ObjDoctorSearch.FromDate == null)
				{
					if (ObjDoctorSearch.DoctorId == 0)
					{
						if (ObjDoctorSearch.ToDate == "" || ObjDoctorSearch.ToDate == null)
						{
							if (ObjDoctorSearch.ReportTypeId == 0)
							{
								message = "Enter Atleast One Field";
							}
							else
							{
								message = "Entered";
							}
												
						}
						else
						{
							message = "Entered";
						}

					}
					else
					{
						message = "Entered";
					}

				}
				else
				{
					message = "Entered";
				}
			}
			else
			{
				message = "Entered";
			}
			return message;

		}

		/// <summary>
		/// Picks its message from the first filled field, in the order hospital name, from date,
		/// doctor, to date; with none filled it asks for at least one field.
		/// </summary>
		public static string PrescriptionSearchValidation(uploadprescription ObjDoctorSearch)
		{
			string message="";

			if (ObjDoctorSearch.hospitalname == "" || ObjDoctorSearch.hospitalname == null)
			{
				if (ObjDoctorSearch.fromdate == "" || ObjDoctorSearch.fromdate == null)
				{
					if (ObjDoctorSearch.doctorid == 0)
					{
						if (ObjDoctorSearch.todate == "" || ObjDoctorSearch.todate == null)
						{
							message = "Enter atleast one field";
						}
						else
						{
							message = "Select ToDate";
						}

					}
					else
					{
						message = "Select DoctorName";
					}

				}
				else
				{
					message = "Select FromDate";
				}
			}
			else
			{
				message = "Enter HospitalName";
			}
			return message;

		}
		public static string EditValidation(FamilyDetails ObjRegDetails)
		{
			string message = "";

			if (ObjRegDetails.FirstName != "")
			{
				if (ObjRegDetails.ContactNumber != "")
				{
					if (ObjRegDetails.PlaceID != "")
					{
						// EmailID cannot equal both "" and null, so only a non-empty matching
						// email takes this branch; an empty email skips both branches and leaves
						// message empty.
						if ((ObjRegDetails.EmailID != "" || ObjRegDetails.EmailID == "" && ObjRegDetails.EmailID == null) && emailValidator(ObjRegDetails.EmailID))
						{
								message = "";
						}
						else if (ObjRegDetails.EmailID != "")
						{
							message = "Invalid EmailID";
						}
					}
					else
					{
						message = "Please Select Location";
					}
				}

				else
				{
					message = "Please Enter Contact Number";
				}
			}
			else
			{

				message = "Please Enter First name";
			}
			return message;

		}

		public static string FavouritetValidation(myfavourites favObject)
		{
			string message = "";

			// Nulls are replaced on the caller's object itself, not on a copy.
			if (favObject.Address == null)
				favObject.Address = "";
			if (favObject.NewAddressName == null)
				favObject.NewAddressName = "";
			if (favObject.AddressName == null)
				favObject.AddressName = "";

			if (favObject.AddressName != "")
			{
				// Type 0 gets the type prompt, type 4 needs NewAddressName, and other types,
				// including negative ones, pass.
				if (favObject.AddressTypeID <= 0 ||favObject.AddressTypeID == 4)
				{
					if (favObject.AddressTypeID > 0 && favObject.AddressTypeID == 4)
					{
						if (!(favObject.NewAddressName != ""))
							message = "Please enter other Address"; 
					}
					else
					{					
						if (favObject.AddressTypeID == 0)
							message = "Please select address type";
						else
							message = "";
					}
				}
			}
			else
			{
				message = "Please Select address";
			}
			return message;

		}
	}
}
