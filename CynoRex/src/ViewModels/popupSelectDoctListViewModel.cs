/*
 * Shows the user's saved doctors from the local database in a popup and publishes the chosen
 * doctor through static ApiConstants fields that other screens read. The constructor starts an
 * async load of the login record and the stored doctor list. GetUserDoctorList syncs with the web
 * API: it inserts returned profiles, deletes removed doctors, advances the refresh stamp stored
 * under API id 122, and reloads Doctors from the database. Cancel clears only the SelectDoctor
 * fields before closing, while a selection writes the doctor into many screen-specific fields at
 * once.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using PCLStorage;

namespace CynoRex.ViewModels
{
	public class popupSelectDoctListViewModel : MvxViewModel
	{
		/// <summary>
		/// Backing list for Doctors; it starts empty, so a view that binds before loading finishes
		/// sees no items rather than null.
		/// </summary>
		List<userdoctorlist> _getuserdoctorsfromDB = new List<userdoctorlist>();

		private MvxCommand _goCancel;

		private MvxCommand<userdoctorlist> _userdoctorlistitem;

		public ICommand GoCancelCommand
		{
			get
			{
				// The command is created once and then reused, so every binding receives the same
				// instance.
				_goCancel = _goCancel ?? new MvxCommand(GoCancel);
				return _goCancel;
			}
		}

		public void GoCancel()
		{
			// Only the SelectDoctor pair is reset; the other fields that Doctorclick fills keep
			// whatever values they already had.
			ApiConstants.SelectDoctorID = 0;
			ApiConstants.SelectDoctorName = "";
			Close(this);
		}

		public List<userdoctorlist> Doctors
		{
			get { return _getuserdoctorsfromDB; }
			set
			{
				_getuserdoctorsfromDB = value;
				// Change is raised only when the whole list is replaced, so adding items to the
				// existing list would not refresh the view.
				RaisePropertyChanged(() => Doctors);
			}
		}

		public ICommand DoctorSelect
		{
			get
			{
				_userdoctorlistitem = _userdoctorlistitem ?? new MvxCommand<userdoctorlist>(Doctorclick);
				return _userdoctorlistitem;
			}
		}

		/// <summary>
		/// The item's doctorid and doctorfirstname are copied into every screen's doctor fields,
		/// and its HospitalOrClinic becomes the prescription hospital name, before the popup
		/// closes.
		/// </summary>
		public void Doctorclick(userdoctorlist item)
		{
			ApiConstants.MyReportsDoctorID = item.doctorid;
			ApiConstants.MyReportsDoctorName = item.doctorfirstname;
			ApiConstants.MyReportsDoctorIDEdt = item.doctorid;
			ApiConstants.MyReportsDoctorNameEdt = item.doctorfirstname;
			ApiConstants.SchMedDoctorId = item.doctorid;
			ApiConstants.SchMedDoctorName = item.doctorfirstname;
			ApiConstants.UploadPrescriptionDoctorName = item.doctorfirstname;
			ApiConstants.EditDoctorIdforPres = item.doctorid;
			ApiConstants.EditDoctorIdforPresAfterEdited = item.doctorid;
			ApiConstants.SelectDoctorID = item.doctorid;
			ApiConstants.SelectDoctorName = item.doctorfirstname;
			ApiConstants.UploadPrescriptionHospitalName = item.HospitalOrClinic;
			Close(this);
		}

		private MvxCommand _goAddNewDoctorCommand;

		public ICommand GoAddNewDoctorCommand
		{
			get
			{
				_goAddNewDoctorCommand = _goAddNewDoctorCommand ?? new MvxCommand(GoAddNewDoctor);
				return _goAddNewDoctorCommand;
			}
		}

		public void GoAddNewDoctor()
		{
			// Opens the doctor search screen without closing this popup.
			ShowViewModel<MyDoctorsSearchViewModel>();
		}

		/// <summary>
		/// Filled by getlist; GetUserDoctorList reads element [0], so an empty result makes that
		/// index throw, and the outer catch then returns false.
		/// </summary>
		List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();
		public GetMyDoctorsListDetailsModel MyDoctorsfromapi = new GetMyDoctorsListDetailsModel();
		private readonly IDoctorInfoApiServices _userDoctorInfoApiservices;
		private readonly ILastRefreshDBServices _lastrefreshDBServices;
		private readonly IUserDoctorDBServices _userDoctorInfoDBservices;
		private readonly IUserInfoDBServices _userInfoDetailsDBservices;

		public popupSelectDoctListViewModel(IDoctorInfoApiServices userDoctorInfoApiservices, ILastRefreshDBServices lastrefreshDBServices, IUserDoctorDBServices userdoctordbservices, IUserInfoDBServices userInfoDetailsDBservices)
		{
			_lastrefreshDBServices = lastrefreshDBServices;
			_userDoctorInfoApiservices = userDoctorInfoApiservices;
			_userInfoDetailsDBservices = userInfoDetailsDBservices;
			_userDoctorInfoDBservices = userdoctordbservices;
			// getlist is async void and is not awaited, so Doctors may arrive after construction
			// through its property change.
			getlist();
		}

		public async void getlist()
		{
			// This runs before the first await, so the login list is already set when the
			// constructor returns.
			LoginDetailsFromDB = _userInfoDetailsDBservices.GetUserLoginDetailsfromDB();
			Doctors = await _userDoctorInfoDBservices.getuserdoctorlistfromDB();
		}

		/// <summary>
		/// Returns true only when the API sent at least one profile or deletion and the insert
		/// reported success; it returns false when offline, on an exception, or when both lists are
		/// empty.
		/// </summary>
		public async System.Threading.Tasks.Task<bool> GetUserDoctorList()
		{
		    var InserResult = false;
		    try
            {
		        var url = ApiConstants.GetMyDoctorListbyUserID;
                var parameters = new JObject();
                parameters.Add("UserId", LoginDetailsFromDB[0].userid);
                parameters.Add("languagetype", "English");
                // The saved stamp for API id 122 is sent so the server can limit its reply to
                // changes since the last sync.
                parameters.Add("RefreshDateTime", _lastrefreshDBServices.SelectWithApiID(122)[0].lastupdateddate);

                //Check Internt Connection and Bind the Data
                if (Utils.CheckInternet().Result)
                {
                    try
                    {
                        // If this call throws, MyDoctorsfromapi keeps its earlier value, and the
                        // check below is made against that value.
                        MyDoctorsfromapi = await _userDoctorInfoApiservices.GetUserMyDoctorListDetailsfromapiAsync(parameters, url);
                    }
                    catch (Exception)
                    {
                        InserResult = false;
                    }
                    // The sync continues when either list has entries; the insert is then called
                    // with whatever profile list came back.
                    if (MyDoctorsfromapi != null && ((MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count >= 1) || (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count >= 1)))
                    {
                        InserResult = true;
                        IFolder folder = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("userDoctorspicFolder");
                        // The result is overwritten with the insert's outcome, and the later
                        // deletions do not change it.
                        InserResult = await _userDoctorInfoDBservices.InsertUserDoctorDetailsforAsync(MyDoctorsfromapi.objDoctorProfileList, folder);
                        var refreshdate = new lastrefreshapi();
                        // The apiname and id are copied from the existing row so the update
                        // targets that same record.
                        refreshdate.apiname = _lastrefreshDBServices.SelectWithApiID(122)[0].apiname;
                        refreshdate.id = _lastrefreshDBServices.SelectWithApiID(122)[0].id;

                        if (MyDoctorsfromapi.objDoctorProfileList != null && MyDoctorsfromapi.objDoctorProfileList.Count > 0)
                        {
                            // The refresh stamp is taken from the first returned profile, so the
                            // next request asks only for changes since this sync. It is saved
                            // after the insert has run.
                            refreshdate.lastupdateddate = MyDoctorsfromapi.objDoctorProfileList[0].RefreshDateTime;
                            _lastrefreshDBServices.UpdateLastRefresh(refreshdate);
                        }
                        try
                        {
                            if (MyDoctorsfromapi.objDeleteDoctorList != null && MyDoctorsfromapi.objDeleteDoctorList.Count > 0)
                            {
                                // Deletion errors are swallowed here, and the bool this returns is
                                // ignored.
                                DeleteDoctorList(MyDoctorsfromapi.objDeleteDoctorList);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                        // Reloading after the inserts and deletions makes the popup show the
                        // synced list.
                        Doctors = await _userDoctorInfoDBservices.getuserdoctorlistfromDB();
                    }
                }
                else
                {
                    InserResult = false;
                    // When offline, the user sees the message through IErrorReporter and the
                    // stored list stays unchanged.
                    ReportError("Please connect to Internet");
                }
            }
            catch (Exception ex)
            {
                InserResult = false;
                ex.Message.ToString();
            }

            return InserResult;
        }

        public bool DeleteDoctorList(IList<ObjDeleteDoctorList> deletedoclist)
        {
            var Result = false;
            try
            {
                // Each doctor gets its own try block, so one failed delete does not stop the rest.
                for (int i = 0; i < deletedoclist.Count; i++)
                {
                    try
                    {
                        string deletedoctor = @"Delete from userdoctorlist where doctorid = ? ";
                        // The '?' placeholder binds DoctorID as a parameter, and the statement
                        // runs on the shared static connection.
                        ApiConstants._gbconnection.Execute(deletedoctor, deletedoclist[i].DoctorID);
                    }
                    catch (Exception ex)
                    {
                        ex.Message.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            return Result;
        }

		public void ReportError(string error)
		{
			// The reporter is resolved from the MvvmCross container on every call.
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}
	}
}
