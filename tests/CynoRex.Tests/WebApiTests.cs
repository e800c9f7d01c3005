/*
 * Registers a user through the web API service against the in-process API, reads the issued PIN
 * from the server's store, then signs in with that PIN and with a wrong one. A refused sign-in
 * comes back as an empty login details list rather than as an error.
 */
using System.Threading.Tasks;
using CynoRex.PCLUtils;
using CynoRex.Services.WebApi.WebApiServices;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CynoRex.Tests
{
    /// <summary>The account calls of the web API service, against the API stand-in, as the sign-up and login screens make them.</summary>
    public class WebApiTests
    {
        [Fact]
        public async Task ARegisteredUserSignsInWithThePinSentAndNotWithAnother()
        {
            var api = new GetUserLoginDetailsApiServices();
            var registered = await api.UserRegisterAsync(new JObject { ["TitleId"] = 1, ["Phone"] = "9000000401", ["FirstName"] = "Ravi",
                ["EmailID"] = "", ["UserTypeId"] = 1, ["SubscriptionTypeId"] = 1, ["PreferredLanguage"] = 1, ["CountryID"] = 1 }, ApiConstants.SaveUserDetails_Reg);
            Assert.True(registered.NewID > 0);
            // The PIN is looked up in the server's store by the id the registration returned.
            var pin = TestApp.Server.Users.Find(u => u.Id == registered.NewID).Pin;

            var signedIn = await api.GetLoginDetailsFromAPISignUPAsync(new JObject { ["IN_UserName"] = "9000000401", ["IN_Password"] = pin }, ApiConstants.GetHsUserDetails);
            Assert.Equal(registered.NewID, signedIn.objLoginDetails[0].UserID);

            // Appending a digit to the real PIN gives one that cannot match.
            var refused = await api.GetLoginDetailsFromAPISignUPAsync(new JObject { ["IN_UserName"] = "9000000401", ["IN_Password"] = pin + "1" }, ApiConstants.GetHsUserDetails);
            Assert.Empty(refused.objLoginDetails);
        }
    }
}
