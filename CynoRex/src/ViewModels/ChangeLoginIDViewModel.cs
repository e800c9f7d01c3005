/*
 * Backs a screen where the user replaces the phone number used as login ID. The constructor loads
 * the stored login row, the personal details and two country-code lists. SubmitChangeFunctionality
 * and CheckUpdateLoginIDValidation run the same ordered input checks and report the first failure
 * through ToastMessage. SubmitChangeFunctionality and UpdateLoginID each post a JObject to
 * ApiConstants.ChangeLoginIdURL, and on success remove the local login rows. UpdateLoginID also
 * rewrites the personal-details row with the new number and country. All of these read the first
 * element of UserLoginDetailList and the two selected country codes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using CynoRex.PCLUtils;
using Newtonsoft.Json.Linq;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using MvvmCross.Platform;
using System.Windows.Input;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.ViewModels.Base;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
namespace CynoRex.ViewModels
{
	/// <summary>
	/// Holds the entered old, new and confirm numbers and two country-code selections. Each
	/// property setter raises a change notification so bound controls refresh.
	/// </summary>
	public class ChangeLoginIDViewModel : MvxViewModel
	{
		private readonly IUserInfoApiServices _userInfoAPIservices;
		private readonly IUserInfoDBServices _userInfoDBservices;
		/// <summary>
		/// Only element 0 is ever read: its username is compared with the old number, and its
		/// userid, password and roleid go into request payloads.
		/// </summary>
		List<userlogindetails> UserLoginDetailList = new List<userlogindetails>();
	    List<userpersonaldetails> UserPersonalDetails = new List<userpersonaldetails>();
		bool  InternetStatus = Utils.CheckInternet().Result;
		public ChangeLoginIDViewModel (IUserInfoApiServices userInfoAPIservices,IUserInfoDBServices userInfoDBservices)
		{
			_userInfoAPIservices = userInfoAPIservices;
			_userInfoDBservices = userInfoDBservices;
			// Login details are read first because the personal-details lookup below uses the
			// userid of the first login row.
			UserLoginDetailList = _userInfoDBservices.GetUserLoginDetailsfromDB();
			UserPersonalDetails = _userInfoDBservices.SelectUserPersonalDetails (UserLoginDetailList[0].userid);
			// The new-number picker and the confirm picker are each given the result of their own
			// call to the same country-code lookup.
			_newcountrycode = JalriVikDBServices.GetCountrycodeMastersDB ();
			_concountrycode = JalriVikDBServices.GetCountrycodeMastersDB ();
		}
		/// <summary>
		/// Expected to equal the username of the stored login row; validation rejects it otherwise.
		/// </summary>
		private string _OldLoginid;
		public string OldLoginid
		{
			get
			{
				return _OldLoginid;
			}
			set
			{
				_OldLoginid = value;
				RaisePropertyChanged(() => OldLoginid);
			}
		}
		private string _NewLoginid;
		public string NewLoginid
		{
			get
			{
				return _NewLoginid;
			}
			set
			{
				_NewLoginid = value;
				RaisePropertyChanged(() => NewLoginid);
			}
		}
        private List<MasterDataModel> _newcountrycode = new List<MasterDataModel>();
        public List<MasterDataModel> NewCountrycode
        {
            get
            {
                return _newcountrycode;
            }
            set
            {
                _newcountrycode = value;
                RaisePropertyChanged(() => NewCountrycode);
            }
        }
		/// <summary>
		/// Starts as an empty model rather than null, so validation can read its id without a null
		/// check. An id of 0 is treated as "no country chosen".
		/// </summary>
		private MasterDataModel _newcouncodeselected =new MasterDataModel();
		public MasterDataModel NewCountrycodeSelected
		{
			get
			{
				return _newcouncodeselected;
			}
			set
			{
				_newcouncodeselected = value;
                RaisePropertyChanged(() => NewCountrycodeSelected);
			}
		}
		private List<MasterDataModel> _concountrycode = new List<MasterDataModel>();
        public List<MasterDataModel> ConCountrycode
        {
            get
            {
                return _concountrycode;
            }
            set
            {
                _concountrycode = value;
                RaisePropertyChanged(() => ConCountrycode);
            }
        }
		/// <summary>
		/// Same role as the new-number selection; validation requires both ids to be non-zero and
		/// equal.
		/// </summary>
		private MasterDataModel _concouncodeselected =new MasterDataModel();
		public MasterDataModel ConCountrycodeSelected
		{
			get
			{
				return _concouncodeselected;
			}
			set
			{
				_concouncodeselected = value;
                RaisePropertyChanged(() => ConCountrycodeSelected);
			}
		}
		private string _ConfirmLoginid;
		public string ConfirmLoginid
		{
			get
			{
				return _ConfirmLoginid;
			}
			set
			{
				_ConfirmLoginid = value;
				RaisePropertyChanged(() => ConfirmLoginid);
			}
		}
		private MvxCommand _Change;
		public ICommand ChangeIcommand
		{
			get
			{
				// Created on first access and then cached, so every binding gets the same command
				// instance.
				_Change = _Change  ?? new MvxCommand(SubmitChangeFunctionality);
				return _Change;
			}
		}
		/// <summary>
		/// Async void, so callers cannot await it. The outer try/catch is the only thing that turns
		/// an exception thrown here into a message.
		/// </summary>
		public async void SubmitChangeFunctionality()
		{
			try
			{
				// Nulls become empty strings so the Length checks and comparisons below do not
				// throw on fields the user never touched.
				if (OldLoginid == null) 
				{
					OldLoginid = "";
				}
				if (NewLoginid == null) 
				{
					NewLoginid = "";
				}
				if (ConfirmLoginid == null) {
					ConfirmLoginid = "";
				}
				// Checks run in a fixed order and only the first failure is shown. Length counts
				// characters, not digits. Example: old "9876543210" matching the stored username
				// with new "12345" stops at the new-number length check.
				if (OldLoginid == "") 
				{
					ToastMessage ("Please enter old phone number");
				}
				else if (OldLoginid.Length != 10) 
				{
					ToastMessage ("Phone number should be 10 digits");
				}
				else if (OldLoginid != UserLoginDetailList[0].username) 
				{
					ToastMessage ("Please enter correct old phone number");
				}
				else if (NewLoginid == "") 
				{
					ToastMessage ("Please enter new phone number");
				}
				else if (NewLoginid.Length != 10) 
				{
					ToastMessage ("Phone number should be 10 digits");
				}
				else if (NewLoginid == OldLoginid)
				{
					ToastMessage ("old and new phone number's can't be same");
				}
				else if (ConfirmLoginid == "") {
					ToastMessage ("Please enter confirm phone number");
				}
				else if (ConfirmLoginid != NewLoginid) 
				{
					ToastMessage ("phone number mismatch");
				}
				else if (_newcouncodeselected.id == 0) {
					ToastMessage ("Please select countryCode ");
				}
                else if (_concouncodeselected.id == 0)
                {
                    ToastMessage("Please select countryCode ");
				}
				else if (_newcouncodeselected.id != _concouncodeselected.id) {
					ToastMessage ("Country code mismatch");
				}
				else
				{
                    // Reached only when every check passed.
                    if (PCLUtils.Utils.CheckInternet().Result)
                    {
                        string Uri = ApiConstants.ChangeLoginIdURL;
                        JObject values = new JObject();
                        // The payload holds the userid of the first login row, both numbers and
                        // the chosen country id. Unlike UpdateLoginID, it sends no password or
                        // role.
                        values.Add("EntityID", UserLoginDetailList[0].userid);
                        values.Add("OldPhoneNumber", OldLoginid);
                        values.Add("NewPhoneNumber", NewLoginid);
                        values.Add("CountryID", _newcouncodeselected.id);
                        ForgotPin ChangeLoginIDResponse = new ForgotPin();
                        if (PCLUtils.Utils.CheckInternet().Result)
                        {
                            try
                            {
                                // The change request goes through the forgot-pin API method, and
                                // its result is read as a ForgotPin.
                                ChangeLoginIDResponse = await _userInfoAPIservices.GetForgotPinDetailsAsyncFromAPI(values, Uri);
                                if (ChangeLoginIDResponse != null)
                                {
                                    // Success is recognised only by this exact text; any other
                                    // text, even one differing only in case, goes to the error
                                    // branch.
                                    if (ChangeLoginIDResponse.SuccessMessage == "Updated Data Successfully")
                                    {
                                        ToastMessage("LoginID Changed Successfully...");

                                        // Local login rows are removed before the view closes and
                                        // the login page is shown.
                                        DeleteUserLoginDetails();
                                        base.Close(this);

                                        ShowViewModel<CynoRex.ViewModels.LoginPage.LoginViewModel>();
                                    }
                                    else
                                    {
                                        // The server's error text is shown first. The retry
                                        // message is added when that text is empty.
                                        ToastMessage(ChangeLoginIDResponse.ErrorMessage.ToString());
                                        if (ChangeLoginIDResponse.ErrorMessage.ToString() == "" || ChangeLoginIDResponse.ErrorMessage.ToString() == null)
                                        {
                                            ToastMessage("LoginID Not Changed. Please Try Again...");
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                // A failure in the request is absorbed here, so the outer catch
                                // and its failure message do not run for it.
                                ex.Message.ToString();
                            }
                        }
                        else
                        {
                            ToastMessage("Please Check Internet...");
                        }
                    }
                    else
                    {
                        ToastMessage("Please Check Internet...");
                    }
			
				}
			}
			catch (Exception ex) 
			{
				ex.Message.ToString ();
				// Covers anything thrown outside the inner request block, including the validation
				// chain.
				ToastMessage ("LoginID Changing Failed. Please Try Again...");
			}
		}
		/// <summary>
		/// Applies the same rules and messages as SubmitChangeFunctionality as nested conditions.
		/// It returns true only when all of them pass and sends no request.
		/// </summary>
		public bool CheckUpdateLoginIDValidation()
		{
			// Only the innermost branch, where both country ids are non-zero and equal, sets this
			// to true.
			bool ch = false;
			if (OldLoginid == null) 
			{
				OldLoginid = "";
			}
			if (NewLoginid == null) {
				NewLoginid = "";
			}
			if (ConfirmLoginid == null) {
				ConfirmLoginid = "";
			}
			if (OldLoginid != "" && OldLoginid != null) 
			{
				if (OldLoginid.Length == 10) {
					if (OldLoginid.ToString () == UserLoginDetailList [0].username) 
					{
						if (NewLoginid != "" && NewLoginid != null) {
							if (NewLoginid.Length == 10) {
								if (NewLoginid != OldLoginid) 
								{
									if (ConfirmLoginid != "" && ConfirmLoginid != null) {
										if (ConfirmLoginid == NewLoginid) {
											if (_newcouncodeselected.id != 0)
											{
												if (_concouncodeselected.id != 0) {
													if (_newcouncodeselected.id == _concouncodeselected.id) 
													{
														ch = true;
													} 
													else 
													{
														ch = false;
														ToastMessage ("Country code mismatch");
													}
												} 
												else 
												{
													ch = false;
													ToastMessage ("Please select countryCode ");
												}
											}
                                            else
                                            {
												ch = false;
												ToastMessage ("Please select countryCode ");
											}
										}
                                        else
                                        {
											ch = false;
											ToastMessage ("phone number mismatch");
										}
									} 
									else 
									{
										ch = false;
										ToastMessage ("Please enter confirm phone number");
									}
								}
                                else 
								{
									ch = false;
									ToastMessage ("old and new phone number's can't be same");
								}
							}
                            else 
							{
								ch = false;
								ToastMessage ("Phone number should be 10 digits");
							}
						}
                        else 
						{
							ch = false;
							ToastMessage ("Please enter new phone number");
						}
					}
                    else 
					{
						ch = false;
						ToastMessage ("Please enter correct old phone number");
					}
				}
                else 
				{
					ch = false;
					ToastMessage ("Phone number should be 10 digits");
				}
			}
            else
            {
				ch = false;
				ToastMessage ("Please enter old phone number");
			}
			return ch;
		}
		/// <summary>
		/// Does not check the inputs itself. It reloads the login rows asynchronously so the
		/// payload uses the row currently stored.
		/// </summary>
		public async Task<bool> UpdateLoginID(){
			bool ch = false;
			UserLoginDetailList = await _userInfoDBservices.getLoginDetailsfromDB();

			try
			{
                if (PCLUtils.Utils.CheckInternet().Result)
                {

                    string Uri = ApiConstants.ChangeLoginIdURL;
                    JObject values = new JObject();
                    values.Add("EntityID", UserLoginDetailList[0].userid);
                    values.Add("OldPhoneNumber", OldLoginid);
                    values.Add("NewPhoneNumber", NewLoginid);
                    // Besides the numbers and country, this payload carries the stored password
                    // and role id of the first login row.
                    values.Add("Password", UserLoginDetailList[0].password);
                    values.Add("CountryID", _newcouncodeselected.id);
                    values.Add("RoleID", UserLoginDetailList[0].roleid);
                    ForgotPin ChangeLoginIDResponse = new ForgotPin();
                    if (PCLUtils.Utils.CheckInternet().Result)
                    {
                        try
                        {
                            ChangeLoginIDResponse = await _userInfoAPIservices.GetForgotPinDetailsAsyncFromAPI(values, Uri);
                            if (ChangeLoginIDResponse != null)
                            {
                                // Both success branches require IsSuccessful and do the same work,
                                // so the message text does not change the outcome.
                                if (ChangeLoginIDResponse.SuccessMessage == "Updating Data Successfully" && ChangeLoginIDResponse.IsSuccessful == true)
                                {
                                    ToastMessage("LoginID Changed Successfully...");
                                    ch = true;
                                    // The profile row is updated before the login rows are
                                    // deleted, using the userid taken from the reloaded list.
                                    UpdateUserProfileDetails(_newcouncodeselected.title, _newcouncodeselected.id, NewLoginid, UserLoginDetailList[0].userid);
                                    DeleteUserLoginDetails();
                                }
                                else if(ChangeLoginIDResponse.IsSuccessful == true)
                                {
                                    ToastMessage("LoginID Changed Successfully...");
                                    ch = true;
                                    UpdateUserProfileDetails(_newcouncodeselected.title, _newcouncodeselected.id, NewLoginid, UserLoginDetailList[0].userid);
                                    DeleteUserLoginDetails();
                                }
                                else
                                {
									ch = false;
                                    // The server's error text is shown when it is non-empty;
                                    // otherwise a generic failure message is shown.
                                    if (ChangeLoginIDResponse.ErrorMessage.ToString() != null && ChangeLoginIDResponse.ErrorMessage.ToString() != "")
                                    {
                                        ToastMessage(ChangeLoginIDResponse.ErrorMessage.ToString());
                                    }
                                    else
                                    {
                                        ToastMessage("LoginID Changing Failed, Please Try Again...");
                                    }	
                                }
                            }
                            else
                            {
                                // A null response counts as failure.
                                ch = false;
                                ToastMessage("LoginID Changing Failed, Please Try Again...");
                            }


                        }
                        catch (Exception ex)
                        {
							// An exception from the request returns false without any message to
							// the user.
							ch = false;
                            ex.Message.ToString();
                        }
                    }
                    else
                    {
				        ch = false;
                        ToastMessage("Please Check Internet...");
                    }

                }
                else
                {
					// Both internet checks lead to the same message and a false result.
					ch = false;
                    ToastMessage("Please Check Internet...");
                }

            }
			catch (Exception ex) 
			{
				ex.Message.ToString ();
				ch = false;
                ToastMessage("LoginID Changing Failed. Please Try Again...");
			}
			return ch;
		}
		/// <summary>
		/// Closes this view and then opens the login page, the same navigation used after a
		/// successful submit.
		/// </summary>
		public void GotoLoginPage()
		{
			base.Close (this);

			ShowViewModel<CynoRex.ViewModels.LoginPage.LoginViewModel>();
		}
        /// <summary>
        /// Removes every row of userlogindetails through the shared connection. Errors are
        /// absorbed, so callers cannot tell whether the delete took place.
        /// </summary>
        public void DeleteUserLoginDetails()
        {
            try
            {
                ApiConstants._gbconnection.Execute("delete from userlogindetails");
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        /// <summary>
        /// Returns true whenever Execute does not throw, even when no row matches userid.
        /// </summary>
        public bool UpdateUserProfileDetails(string countrycode, int countryID, string phonenumber, int userid)
        {
            bool result = false;

            try
            {
                // The positional placeholders are bound in order: phone number, country id,
                // country code, then userid in the where clause.
                ApiConstants._gbconnection.Execute("Update userpersonaldetails set contactnumber= ?, CountryID= ?, CountryCode = ? where userid= ?", phonenumber, countryID, countrycode, userid);
                result = true;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                result = false;
            }
            return result;
        }
		/// <summary>
		/// Closes this view and returns to the main view instead of the login page.
		/// </summary>
		public void Close(){
			base.Close (this);
			ShowViewModel<CynoRex.ViewModels.Base.MainViewModel>();
		}
		public void ToastMessage(string error)
		{
			// Resolves the error reporter from the MvvmCross container on every call. It carries
			// success notices as well as errors.
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}
	}
}
