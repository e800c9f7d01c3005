namespace CynoRex.Services.DataBase.DBInterfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using CynoRex.Models;
    using CynoRex.Models.WebApiModelAsync;
    using CynoRex.Services.DataBase.Tables;
    using PCLStorage;

    /// <summary>
    /// i user info db services.
    /// </summary>
    public interface IUserInfoDBServices
    {
        /// <summary>
        /// Gets the user login detailsfromDB.
        /// </summary>
        /// <returns>The user login detailsfromDB.</returns>
        List<userlogindetails> GetUserLoginDetailsfromDB();

        /// <summary>
        /// Insert the specified userdetailslist.
        /// </summary>
        /// <returns>The insert.</returns>
        /// <param name="userdetailslist">Userdetailslist.</param>
        bool Insert(List<userlogindetails> userdetailslist);

        /// <summary>
        /// Delete the specified userdetailslist.
        /// </summary>
        /// <returns>The delete.</returns>
        /// <param name="userdetailslist">Userdetailslist.</param>
        bool Delete(List<userlogindetails> userdetailslist);

        /// <summary>
        /// Update the specified userdetailslist.
        /// </summary>
        /// <returns>The update.</returns>
        /// <param name="userdetailslist">Userdetailslist.</param>
        bool Update(List<userlogindetails> userdetailslist);

        /// <summary>
        /// Updates the async.
        /// </summary>
        /// <returns><c>true</c>, if async was updated, <c>false</c> otherwise.</returns>
        /// <param name="userdetailslist">Userdetailslist.</param>
        bool UpdateAsync(LoginDetails userdetailslist);
        /// <summary>
        /// Inserts the user details.
        /// </summary>
        /// <returns><c>true</c>, if user details was inserted, <c>false</c> otherwise.</returns>
        /// <param name="UserDetailsListSavetoDB">User details list saveto DB.</param>
        /// <param name="FolderPath">Folder path.</param>
        Task<bool> InsertUserDetails(UserPersonalDetailsList UserDetailsListSavetoDB, IFolder FolderPath);

        /// <summary>
        /// Inserts the user contact details.
        /// </summary>
        /// <returns><c>true</c>, if user contact details was inserted, <c>false</c> otherwise.</returns>
        /// <param name="UserContactDetailsListSavetoDB">User contact details list saveto DB.</param>
        bool InsertUserContactDetails(List<usercontactdetails> UserContactDetailsListSavetoDB);

        /// <summary>
        /// Inserts the user contact details forasync.
        /// </summary>
        /// <returns>The user contact details forasync.</returns>
        /// <param name="UserContactDetailsListSavetoDB">User contact details list saveto DB.</param>
        bool InsertUserContactDetailsforAsync(List<ObjUserContactDetail> UserContactDetailsListSavetoDB);

        /// <summary>
        /// Inserts the user emergency contact details.
        /// </summary>
        /// <returns><c>true</c>, if user emergency contact details was inserted, <c>false</c> otherwise.</returns>
        /// <param name="UserEmergencyContactDetailsListSavetoDB">User emergency contact details list saveto DB.</param>
        bool InsertUserEmergencyContactDetails(List<useremergencycontactdetails> UserEmergencyContactDetailsListSavetoDB);

        /// <summary>
        /// Inserts the user emergency contact detailsforasync.
        /// </summary>
        /// <returns>The user emergency contact detailsforasync.</returns>
        /// <param name="UserEmergencyContactDetailsListSavetoDB">User emergency contact details list saveto DB.</param>
        bool InsertUserEmergencyContactDetailsforAsync(List<ObjEmergencyContactDetail> UserEmergencyContactDetailsListSavetoDB);

        /// <summary>
        /// Inserts the user postal address details.
        /// </summary>
        /// <returns><c>true</c>, if user postal address details was inserted, <c>false</c> otherwise.</returns>
        /// <param name="UserPostalAddressDetailsListSavetoDB">User postal address details list saveto DB.</param>
        bool InsertUserPostalAddressDetails(List<userpostaladdress> UserPostalAddressDetailsListSavetoDB);

        /// <summary>
        /// Inserts the user postal address detailsforasync.
        /// </summary>
        /// <returns>The user postal address detailsforasync.</returns>
        /// <param name="UserPostalAddressDetailsListSavetoDB">User postal address details list saveto DB.</param>
        bool InsertUserPostalAddressDetailsforAsync(List<ObjPostalAddressDetail> UserPostalAddressDetailsListSavetoDB);


        /// <summary>
        /// Inserts the remember me.
        /// </summary>
        /// <returns><c>true</c>, if remember me was inserted, <c>false</c> otherwise.</returns>
        /// <param name="userdetailslist">Userdetailslist.</param>
        /// <param name="pword">Pword.</param>
        bool InsertRememberMe(List<userlogindetails> userdetailslist, string pword);
        /// <summary>
        /// Inserts the remember me async.
        /// </summary>
        /// <returns><c>true</c>, if remember me async was inserted, <c>false</c> otherwise.</returns>
        /// <param name="userdetailslist">Userdetailslist.</param>
        /// <param name="pword">Pword.</param>
        bool InsertRememberMeAsync(LoginDetails userdetailslist, string pword);

        /// <summary>
        /// Selects the user personal details.
        /// </summary>
        /// <returns>The user personal details.</returns>
        /// <param name="uid">Uid.</param>
        List<userpersonaldetails> SelectUserPersonalDetails(int uid);
        /// <summary>
        /// Selects the user personal details async.
        /// </summary>
        /// <returns>The user personal details async.</returns>
        /// <param name="uid">Uid.</param>
        Task<List<userpersonaldetails>> SelectUserPersonalDetailsAsync(int uid);
        /// <summary>
        /// Gets the contact details list.
        /// </summary>
        /// <returns>The contact details list.</returns>
        /// 
        List<usercontactdetails> getContactDetailsList();
        /// <summary>
        /// Synchronous read of stored postal addresses with no user filter. It matches
        /// getContactDetailsList in shape.
        /// </summary>
        List<userpostaladdress> getPostaladrressDetailsList();
        /// <summary>
        /// Synchronous read of stored emergency contacts with no user filter. Insertion goes
        /// through InsertUserEmergencyContactDetails or its web-model overload.
        /// </summary>
        List<useremergencycontactdetails> getemergencyDetailsList();

        /// <summary>
        /// Updates the remeber me.
        /// </summary>
        /// <returns><c>true</c>, if remeber me was updated, <c>false</c> otherwise.</returns>
        /// <param name="userdetailslist">Userdetailslist.</param>
        /// <param name="uid">Uid.</param>
        bool UpdateRemeberMe(List<userlogindetails> userdetailslist, int uid);
        /// <summary>
        /// Selects the user login detailsby identifier.
        /// </summary>
        /// <returns>The user login detailsby identifier.</returns>
        /// <param name="uid">Uid.</param>
        List<userlogindetails> SelectUserLoginDetailsbyID(int uid);

        /// <summary>
        /// Selects the user login detailsbyrememberme.
        /// </summary>
        /// <returns>The user login detailsbyrememberme.</returns>
        /// <param name="uid">Uid.</param>
        List<userlogindetails> SelectUserLoginDetailsbyrememberme(int uid);


        /// <summary>
        /// Select this instance.
        /// </summary>
        /// <returns>The select.</returns>
        List<userlogindetails> Select();

        /// <summary>
        /// Gives back only a bool. Whatever it checks about the local database, callers get no
        /// detail on why a check fails.
        /// </summary>
        bool checkDB();

        /// <summary>
        /// Synchronous update from table rows. UpdateUserDetailsforAsync below is the overload that
        /// takes the web model and a folder.
        /// </summary>
        bool UpdateUserDetails(List<userpersonaldetails> UserDetailsListSavetoDB);
        /// <summary>
        /// Update counterpart of InsertUserDetails: same model and folder parameters, so a profile
        /// refresh can rewrite both the rows and any files under the folder.
        /// </summary>
        Task<bool> UpdateUserDetailsforAsync(UserPersonalDetailsList UserDetailsListSavetoDB, IFolder Folder);
        /// <summary>
        /// Sets a status string for a single user id. The allowed status values are not fixed by
        /// this contract.
        /// </summary>
        bool UpdateStatus(string Status, int uid);

        /// <summary>
        /// Inserts the my connections.
        /// </summary>
        /// <returns><c>true</c>, if my connections was inserted, <c>false</c> otherwise.</returns>
        /// <param name="MyConnectionsDetailsListSavetoDB">My connections details list saveto DB.</param>
        /// <param name="FolderPath">Folder path.</param>
        Task<bool> InsertMyConnections(List<ObjConnectionsList> MyConnectionsDetailsListSavetoDB, IFolder FolderPath);

        /// <summary>
        /// Pending requests are stored apart from accepted connections in InsertMyConnections, and
        /// they are read and deleted through their own members below.
        /// </summary>
        Task<bool> InsertPendingConnections(List<ObjPendingRequestConnectionsList> pendingConnectionsDetailsListSavetoDB, IFolder FolderPath);

        /// <summary>
        /// Getmyconnections details list.
        /// </summary>
        /// <returns>The myconnections details list.</returns>
        /// 
        Task<List<myconnections>> getmyconnectionsDetailsList();
        /// <summary>
        /// Gets the myconnections details list identifier.
        /// </summary>
        /// <returns>The myconnections details list identifier.</returns>
        /// <param name="ConnectionID">Connection identifier.</param>
        Task<List<myconnections>> GetmyconnectionsDetailsListID(int ConnectionID);

        /// <summary>
        /// Async read of every stored pending request. The by-id lookup below is synchronous.
        /// </summary>
        Task<List<pendingconnections>> getpendingconnectionsDetailsList();
        /// <summary>
        /// Synchronous lookup by pending-connection id, returning a list that may be empty when no
        /// row matches.
        /// </summary>
        List<pendingconnections> GetpendingconnectionsDetailsListID(int PConnectionID);

        /// <summary>
        /// Removes the given pending rows only. Accepted connections are removed through
        /// DeleteConnections.
        /// </summary>
        bool Deletepending(List<pendingconnections> userpendingconnectionslist);
        /// <summary>
        /// Deletes the given accepted connection rows. The list passed in is expected to come from
        /// the connection reads above.
        /// </summary>
        bool DeleteConnections(List<myconnections> myconnectionslist);
        /// <summary>
        /// Inserts the mutual connections.
        /// </summary>
        /// <returns><c>true</c>, if mutual connections was inserted, <c>false</c> otherwise.</returns>
        /// <param name="MutualDetailsListSavetoDB">Mutual details list saveto DB.</param>
        /// <param name="FolderPath">Folder path.</param>
        Task<bool> InsertMutualConnections(List<ObjMutualFriendsList> MutualDetailsListSavetoDB, IFolder FolderPath);
        /// <summary>
        /// Async read of login rows. It sits alongside Select, GetUserLoginDetailsfromDB and
        /// GetLoginDetails, all of which return the same row type.
        /// </summary>
        Task<List<userlogindetails>> getLoginDetailsfromDB();
        /// <summary>
        /// Synchronous read of login rows. Its name differs from GetUserLoginDetailsfromDB only in
        /// wording, so check the implementations before swapping one for the other.
        /// </summary>
        List<userlogindetails> GetLoginDetails();
        /// <summary>
        /// Deletes all tables on login chnage.
        /// </summary>
        /// <returns><c>true</c>, if all tables on login chnage was deleted, <c>false</c> otherwise.</returns>
        bool DeleteALLTablesOnLoginChnage();
        /// <summary>
        /// Gets my connections models.
        /// </summary>
        /// <returns>The my connections models.</returns>
        Task<List<MyConnectionsModel>> GetMyConnectionsModelDetails();
        /// <summary>
        /// Connectionses the model list.
        /// </summary>
        /// <returns>The model list.</returns>
        /// <param name="uid">Uid.</param>
        Task<List<mutualconnections>> getmutualconnectionsDetailsList(int uid);
    }
}
