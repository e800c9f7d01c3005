namespace CynoRex.Services.WebApi.WebApiInterfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Newtonsoft.Json.Linq;

    using CynoRex.Models;

    using CynoRex.Models.WebApiModelAsync;

    using CynoRex.Services.DataBase.MasterTables;
    using CynoRex.Services.DataBase.Tables;
    /// <summary>
    /// i user info API services.
    /// </summary>
    public interface IUserInfoApiServices
    {
        /// <summary>
        /// Gets the user login details from API.
        /// </summary>
        /// <returns>The user login details from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<userlogindetails>> GetUserLoginDetailsFromAPI(JObject jobjuser, string posturl); 
        
        /// <summary>
        /// Gets the user login details from API V1.
        /// </summary>
        /// <returns>The user login details from API V1.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<userlogindetails>> GetUserLoginDetailsFromAPI_V1(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the user personal details from API.
        /// </summary>
        /// <returns>The user personal details from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<userpersonaldetails>> GetUserPersonalDetailsFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the user contact details from API.
        /// </summary>
        /// <returns>The user contact details from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<usercontactdetails>> GetUserContactDetailsFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the user postal address details from API.
        /// </summary>
        /// <returns>The user postal address details from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<userpostaladdress>> GetUserPostalAddressDetailsFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the user emergency contact details from API.
        /// </summary>
        /// <returns>The user emergency contact details from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<useremergencycontactdetails>> GetUserEmergencyContactDetailsFromAPI(JObject jobjuser, string posturl);
        /// <summary>
        /// Gets the user my doctor list details from API.
        /// </summary>
        /// <returns>The user my doctor list details from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<userdoctorlist>> GetUserMyDoctorListDetailsFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the contact type master list details from API.
        /// </summary>
        /// <returns>The contact type master list details from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<contacttypemaster>> GetContactTypeMasterListDetailsFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the users Regster.
        /// </summary>
        /// <returns>The users List.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<TrasanctionDetails>> UserRegister(JObject jobjuser, string posturl);
       
        /// <summary>
        /// Gets the CheckVerificationCode.
        /// </summary>
        /// <returns>The CheckVerificationCode List.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<userlogindetails>> CheckVerificationCode(JObject jobjuser, string posturl);
       
        /// <summary>
        /// Gets the ForgotPassword.
        /// </summary>
        /// <returns>The ForgotPassword.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<TrasanctionDetails>> GetForgotPassword(JObject jobjuser, string posturl);
        /// <summary>
        /// Gets the CheckUserNameAvailability.
        /// </summary>
        /// <returns>The CheckUserNameAvailability List.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<List<TrasanctionDetails>> CheckUserNameAvailability(JObject jobjuser, string posturl);

        /// <summary>
        /// Generic call that returns only a SuccessResult. Which operation runs is decided entirely
        /// by the JSON body and posturl.
        /// </summary>
        Task<SuccessResult> GetSuccessResultDetailsAsyncFromAPI(JObject jobjuser, string posturl);
        /// <summary>
        /// Gets the Mutual Connections.
        /// </summary>
        /// <returns>The MutualConnections list.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<GetConnectionsDetailListModel> GetMutualConnectionsApiAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Resends the verification code.
        /// </summary>
        /// <returns>The verification code.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        string ResendVerificationCode(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the user my doctor masters details from API.
        /// </summary>
        /// <returns>The user my doctor masters details from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        void GetUserMyDoctorMastersDetailsFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the user personal details async from API.
        /// </summary>
        /// <returns>The user personal details async from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<UserPersonalDetailsList> GetUserPersonalDetailsAsyncFromAPI(JObject jobjuser, string posturl);
        /// <summary>
        /// Returns the same UserPersonalDetailsList as the personal-details call, so geo data
        /// arrives inside that model. GetGeoDetailsDetailsNOAsyncFromAPI is the blocking form,
        /// which returns a raw string.
        /// </summary>
        Task<UserPersonalDetailsList> GetGeoDetailsDetailsAsyncFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the geo details details no async from API.
        /// </summary>
        /// <returns>The geo details details no async from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        string GetGeoDetailsDetailsNOAsyncFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the login details from API sign up async.
        /// </summary>
        /// <returns>The login details from API sign up async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<LoginDetails> GetLoginDetailsFromAPISignUPAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets my connections from API async.
        /// </summary>
        /// <returns>The my connections from API async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<GetConnectionsDetailListModel> GetMyConnectionsFromApiAsync(JObject jobjuser, string posturl);

        /// <summary>
        /// Gets the get forgot pin details async from API.
        /// </summary>
        /// <returns>The get forgot pin details async from API.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<ForgotPin> GetForgotPinDetailsAsyncFromAPI(JObject jobjuser, string posturl);

        /// <summary>
        /// Users the register async.
        /// </summary>
        /// <returns>The register async.</returns>
        /// <param name="jobjuser">Jobjuser.</param>
        /// <param name="posturl">Posturl.</param>
        Task<SuccessResult> UserRegisterAsync(JObject jobjuser, string posturl);
    }
}
