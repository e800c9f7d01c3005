/*
 * Checks the messages the registration and health validators return: an empty string for input
 * they accept, otherwise the message for the first rule the input breaks. Each case builds one
 * model with only the fields that matter and compares the returned text exactly, so any change to
 * a message's wording or casing fails these tests. None of the tests here start the app.
 */
using CynoRex.Models;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Validations;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>The input rules that the sign-up, profile, search and health screens run before they save.</summary>
    public class ValidationTests
    {
        /// <summary>
        /// The defaults make a sign-up that passes, and an empty email passes too. Each case
        /// overrides one or two fields.
        /// </summary>
        private static FamilyDetails SignUp(int title = 1, string name = "Asha", string phone = "9876543210", int country = 91, int language = 1, string email = "") =>
            new FamilyDetails { TitleID = title, FirstName = name, ContactNumber = phone, CountryId = country, LanguageID = language, EmailID = email };

        [Fact]
        public void SignUpTakesCompleteDetailsAndNamesTheFirstGap()
        {
            Assert.Equal("", RegistrationValidations.RegValidation(SignUp()));
            Assert.Equal("", RegistrationValidations.RegValidation(SignUp(email: "asha.k@mail.example.com")));
            // Title and name are both missing, yet only the title message comes back, so the title
            // is checked before the name.
            Assert.Equal("Please Select Title", RegistrationValidations.RegValidation(SignUp(title: 0, name: "")));
            // Likewise an empty name is reported ahead of a one-digit phone.
            Assert.Equal("Please Enter Name", RegistrationValidations.RegValidation(SignUp(name: "", phone: "1")));
            // Five digits fail the phone rule while the default's ten digits pass.
            Assert.Equal("Please Enter Valid Phone Number", RegistrationValidations.RegValidation(SignUp(phone: "98765")));
            Assert.Equal("Please Select Countrycode", RegistrationValidations.RegValidation(SignUp(country: 0)));
            Assert.Equal("Please Select Language", RegistrationValidations.RegValidation(SignUp(language: 0)));
            // A host with no dot after the @ is refused, while the dotted host in the second case
            // passes.
            Assert.Equal("Invalid EmailID", RegistrationValidations.RegValidation(SignUp(email: "asha@mail")));
        }

        [Fact]
        public void EmailMustMatchAsAWhole()
        {
            // Underscores, hyphens and dots are accepted in the part before the @.
            Assert.True(RegistrationValidations.emailValidator("a_b-c.d@host.co"));
            // A space inside, or text after, an otherwise valid address fails, so the pattern must
            // cover the whole string rather than find a match somewhere in it.
            Assert.False(RegistrationValidations.emailValidator("x a@host.com"));
            Assert.False(RegistrationValidations.emailValidator("a@host.com trailing"));
        }

        [Fact]
        public void ProfileEditNeedsNameNumberAndLocation()
        {
            var edit = new FamilyDetails { FirstName = "Asha", ContactNumber = "9876543210", PlaceID = "place-1", EmailID = "asha@mail.com" };
            Assert.Equal("", RegistrationValidations.EditValidation(edit));
            // Each field is blanked while those cleared before it stay blank, so every new message
            // shows its field is checked ahead of them: first name, then contact number, then
            // location.
            edit.PlaceID = "";
            Assert.Equal("Please Select Location", RegistrationValidations.EditValidation(edit));
            edit.ContactNumber = "";
            Assert.Equal("Please Enter Contact Number", RegistrationValidations.EditValidation(edit));
            edit.FirstName = "";
            Assert.Equal("Please Enter First name", RegistrationValidations.EditValidation(edit));
        }

        [Fact]
        public void MemberNumberMustBeTenDigits()
        {
            Assert.Equal("", RegistrationValidations.ExistingMyConnectionsValidation(new myconnections { contactnumber = "9876543210" }));
            // Ten digits pass and eleven fail; the message's casing is compared exactly as the
            // validator returns it.
            Assert.Equal("Please Enter Mobile NUmber", RegistrationValidations.ExistingMyConnectionsValidation(new myconnections { contactnumber = "98765432101" }));
        }

        [Fact]
        public void SearchesNeedAtLeastOneField()
        {
            Assert.Equal("Enter Atleast One Field", RegistrationValidations.ReportSearchValidation(new myreports()));
            // Unlike the other validators, the report search reports success as "Entered" rather
            // than an empty string, and a single date field is enough to pass.
            Assert.Equal("Entered", RegistrationValidations.ReportSearchValidation(new myreports { ToDate = "01-01-2026" }));
            Assert.Equal("Enter atleast one field", RegistrationValidations.PrescriptionSearchValidation(new uploadprescription()));
            // With a doctor id alone the result is the doctor message, and adding a hospital name
            // gives the hospital message; both outcomes are pinned exactly as returned.
            Assert.Equal("Select DoctorName", RegistrationValidations.PrescriptionSearchValidation(new uploadprescription { doctorid = 4 }));
            Assert.Equal("Enter HospitalName", RegistrationValidations.PrescriptionSearchValidation(new uploadprescription { hospitalname = "City", doctorid = 4 }));
        }

        [Fact]
        public void FavouriteAddressNeedsAddressAndType()
        {
            // An empty address name fails first; a name without AddressTypeID fails on the type;
            // type 4 also needs NewAddressName, while type 1 passes without it.
            Assert.Equal("Please Select address", RegistrationValidations.FavouritetValidation(new myfavourites { AddressName = "" }));
            Assert.Equal("Please select address type", RegistrationValidations.FavouritetValidation(new myfavourites { AddressName = "Home" }));
            Assert.Equal("Please enter other Address", RegistrationValidations.FavouritetValidation(new myfavourites { AddressName = "Gym", AddressTypeID = 4 }));
            Assert.Equal("", RegistrationValidations.FavouritetValidation(new myfavourites { AddressName = "Gym", AddressTypeID = 4, NewAddressName = "Gym" }));
            Assert.Equal("", RegistrationValidations.FavouritetValidation(new myfavourites { AddressName = "Home", AddressTypeID = 1 }));
        }

        [Fact]
        public void HealthRecordsNeedTheirChoices()
        {
            // Each BMI case leaves one unit id at its default 0 and gets that unit's message; with
            // both set it passes.
            Assert.Equal("Please Select Height UOM", HealthInfoValidation.BMIInfoDetailValidation(new userhealthbmidetails { weightuomid = 1 }));
            Assert.Equal("Please Select Weight Uom", HealthInfoValidation.BMIInfoDetailValidation(new userhealthbmidetails { heightuomid = 1 }));
            Assert.Equal("", HealthInfoValidation.BMIInfoDetailValidation(new userhealthbmidetails { heightuomid = 1, weightuomid = 2 }));
            // A missing allergy id is reported even when severity is set, and a missing severity
            // when the allergy id is set.
            Assert.Equal("Please Select Allergic", HealthInfoValidation.AllergiesInfoDetailValidation(new userhealthallergiesdetails { severityId = 1 }));
            Assert.Equal("Please Select Severity", HealthInfoValidation.AllergiesInfoDetailValidation(new userhealthallergiesdetails { allergyid = 3 }));
            // Habit fields are strings, and the literal "Select" counts as unchosen for both
            // smoker and alcohol.
            Assert.Equal("Please Select Smoker", HealthInfoValidation.HabitsInfoDetailValidation(new userhealthHabitsdetails { smokerid = "Select", alcoholid = "No" }));
            Assert.Equal("Please Select Alcohol", HealthInfoValidation.HabitsInfoDetailValidation(new userhealthHabitsdetails { smokerid = "No", alcoholid = "Select" }));
            Assert.Equal("", HealthInfoValidation.HabitsInfoDetailValidation(new userhealthHabitsdetails { smokerid = "No", alcoholid = "No" }));
        }
    }
}
