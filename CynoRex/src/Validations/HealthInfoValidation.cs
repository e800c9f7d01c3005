/*
 * Checks health-detail records before saving and returns an error message, where an empty string
 * means the record passes. BMI and allergy checks need positive ids, the habit check rejects the
 * "Select" placeholder, and the BP, diabetic and cholesterol checks accept every record. Only the
 * first failing field is reported.
 */
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Validations
{
public class HealthInfoValidation
{
	// Validation for saving bmi details for editing details...
	public static string BMIInfoDetailValidation(userhealthbmidetails ObjRegDetails)
	{
		string message = "";

		// Height unit is checked first, so a record missing both units gets only the height
		// message.
		if (ObjRegDetails.heightuomid > 0)
		{
			if (ObjRegDetails.weightuomid > 0)
			{
				message= "";
			}
			else
			{
				message = "Please Select Weight Uom";
			}
		}
		else
		{
			message = "Please Select Height UOM";
		}
		return message;

	}

		// Validation for Allergies for editing details...
		public static string AllergiesInfoDetailValidation(userhealthallergiesdetails ObjRegDetails)
		{
			string message = "";

			// Example: allergyid 3 with severityId 0 returns the severity message, and allergyid 0
			// returns the allergy message whatever the severity.
			if (ObjRegDetails.allergyid> 0)
			{
				if (ObjRegDetails.severityId > 0)
				{
					message = "";
				}
				else
				{
					message = "Please Select Severity";
				}
			}
			else
			{
				message = "Please Select Allergic";
			}
			return message;

		}


		//Validation for BP editing
		public static string BPInfoDetailValidation(userhealthBPdetails ObjBpDetails)
		{
			string message = "";
			return message;
		}


		//Validation for Diabetics editing
		public static string DiabeticsInfoDetailValidation(userhealthDiabeticdetails ObjSugarDetails)
		{
			string message = "";
			return message;
		}


		//Validation for Cholesterol editing
		public static string CholesterolInfoDetailValidation(userhealthCholesteroldetails ObjChDetails)
		{
			string message = "";
			return message;
		}

		//Validation for Habits editing
		public static string HabitsInfoDetailValidation(userhealthHabitsdetails ObjHabitsDetails)
		{
			string message = "";

			// Compares with the literal "Select", so a null id is not equal to it and passes.
			if (ObjHabitsDetails.smokerid != "Select")
			{
				if (ObjHabitsDetails.alcoholid != "Select")
				{
					message = "";
				}
				else
				{
					message = "Please Select Alcohol";
				}
			}
			else
			{
				message = "Please Select Smoker";
			}
			return message;

		}
	}

}
