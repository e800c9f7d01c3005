/*
 * Shows one prescription of a FAI record, read from the local database by ids kept in static
 * ApiConstants fields, and sets the text and visibility properties the view binds to. The
 * constructor loads the data at once, so ApiConstants.FAIPreID, FAIID and FAIRPMPosition must be
 * set before the view model is created. GetPrescPhotosAPI syncs the prescription's attachments
 * from the web API since a stored refresh time, writes them to a local folder and removes the
 * attachments the server lists as deleted. The two commands clear the shared ids and close the
 * view.
 */
using CynoRex.Models.WebApiModelAsync;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiServices;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CynoRex.ViewModels.Investigations
{
  public class FAIPrescViewModel : MvxViewModel
  {
    /// <summary>
    /// Rows for the selected prescription (FAIPreID); only the first row is shown.
    /// </summary>
    public List<pafaiprescridetails> PrescDetails;

    /// <summary>
    /// Every prescription of the FAI record (FAIID); its count decides whether Next is shown.
    /// </summary>
    public List<pafaiprescridetails> PrescListByFAIID;

    private string _PreDoctorName;

    private string _DateofPrescription;  

    private string _Hospital;

    private string _Probdetails;
      
    private string _PresStatus;

    private bool _ProbdetailsVisib;

    private bool _PresStatVisible;
     
    private bool _PresPrevVisible;

    private bool _PreNextVisible;

    /// <summary>
    /// Both navigation flags start false, so Next stays hidden when the FAI record has no
    /// prescriptions.
    /// </summary>
    public FAIPrescViewModel()
    {
      this.PrescDetails = new List<pafaiprescridetails>();
      this.PrescListByFAIID = new List<pafaiprescridetails>();
     
      _PresPrevVisible = false;
      RaisePropertyChanged(() => PresPrevVisible);

      _PreNextVisible = false;
      RaisePropertyChanged(() => PreNextVisible);
      GetPrescDetailsFromDB();
    }

    public string PreDoctorName
    {
      get
      {
        return this._PreDoctorName;
      }
      set
      {
        this._PreDoctorName = value;
        RaisePropertyChanged(() => PreDoctorName);
      }
    }

    public string DateofPrescription
    {
      get
      {
        return this._DateofPrescription;
      }
      set
      {
        this._DateofPrescription = value;
        RaisePropertyChanged(() => DateofPrescription);
      }
    }   

    public string Hospital
    {
      get
      {
        return this._Hospital;
      }
      set
      {
        this._Hospital = value;
        RaisePropertyChanged(() => Hospital);  
      }
    }

    public string Probdetails
    {
      get
      {
        return this._Probdetails;
      }
      set
      {
        this._Probdetails = value;
        RaisePropertyChanged(() => Probdetails);
      }
    }

    public string PresStatus
    {
      get
      {
        return this._PresStatus;
      }
      set
      {
        this._PresStatus = value;
        RaisePropertyChanged(() => PresStatus);
      }
    }

    public bool ProbdetailsVisib
    {
      get
      {
        return this._ProbdetailsVisib;
      }
      set
      {
        this._ProbdetailsVisib = value;
        RaisePropertyChanged(() => ProbdetailsVisib);
      }
    }

    public bool PresStatVisible
    {
      get
      {
        return this._PresStatVisible;
      }
      set
      {
        this._PresStatVisible = value;
        RaisePropertyChanged(() => PresStatVisible);
      }
    }

    public bool PresPrevVisible
    {
      get
      {
        return this._PresPrevVisible;
      }
      set
      {
        this._PresPrevVisible = value;
        RaisePropertyChanged(() => PresPrevVisible);
      }
    }

    public bool PreNextVisible
    {
      get
      {
        return this._PreNextVisible;
      }
      set
      {
        this._PreNextVisible = value;
        RaisePropertyChanged(() => PreNextVisible);
      }
    }      

    /// <summary>
    /// When PrescDetails is empty, the text properties keep their earlier values, which are null on
    /// the first load. The Prev and Next flags are set whether or not details were found.
    /// </summary>
    public void GetPrescDetailsFromDB()
    {      
      PrescDetails = UserDoctorDBServices.GetFAIPrescDetailsfromDb(ApiConstants.FAIPreID);
      PrescListByFAIID = UserDoctorDBServices.GetFAIPrescriptionfromDb(ApiConstants.FAIID);

      if (PrescDetails.Count > 0)
      {
        PreDoctorName = PrescDetails[0].DoctorFullName;
        DateofPrescription = PrescDetails[0].DateOfPrescription;
        Probdetails = PrescDetails[0].ProbDetails;
        Hospital = PrescDetails[0].HospitalName;
        PresStatus = PrescDetails[0].PrescriptionStatusName;

        // The flag is set from ProblemDetails being non-null and non-empty, while the text shown
        // comes from ProbDetails.
        if (PrescDetails[0].ProblemDetails != null && PrescDetails[0].ProblemDetails != "")
        {
          ProbdetailsVisib = true;
        }
        else
        {
          ProbdetailsVisib = false;
        }

        if(PrescDetails[0].PrescriptionStatusName != null && PrescDetails[0].PrescriptionStatusName != "")
        {
          PresStatVisible = true;
        }
        else
        {
          PresStatVisible = false;
        }
      }

        // FAIRPMPosition is the index of this prescription in PrescListByFAIID, so Prev is hidden
        // only at index 0.
        if (ApiConstants.FAIRPMPosition == 0)
      {
        PresPrevVisible = false;
      }
      else
      {
        PresPrevVisible = true;
      }
     
      // With 3 prescriptions, position 2 equals Count - 1 and hides Next, while positions 0 and 1
      // show it.
      if(PrescListByFAIID.Count > 0)
      {
        if(ApiConstants.FAIRPMPosition == PrescListByFAIID.Count() - 1)
        {
          PreNextVisible = false;
        }else
          {
            PreNextVisible = true;
          }
      }
    }

    /// <summary>
    /// Returns true only when InsertPrescPhotosAsyncToDB reports success. It returns false when the
    /// device is offline, when the response has no attachments or deletions, or when any exception
    /// is caught.
    /// </summary>
    public async Task<bool> GetPrescPhotosAPI(int prescid)
    {
      bool insertresult = false;

      string refreshdatetime = "";
      try
      {
        var ObjLastRefresh = Services.DataBase.DBServices.LastRefreshDBServices.SelectLastRef(199);

        var ObjPrescLastRefresh = Services.DataBase.DBServices.LastRefreshDBServices.SelectPresLastRef(prescid, 199);

        // The refresh time saved for this prescription wins over the global row, and an empty
        // string is sent when neither exists.
        if (ObjPrescLastRefresh.Count > 0 && ObjPrescLastRefresh != null)
        {
          refreshdatetime = ObjPrescLastRefresh[0].lastupdateddate;
        }
        else if (ObjLastRefresh.Count > 0)
        {
          refreshdatetime = ObjLastRefresh[0].lastupdateddate;
        }
       
        JObject RefreshDateTimeInfo = new JObject();
        RefreshDateTimeInfo.Add("PrescriptionID", prescid);
        RefreshDateTimeInfo.Add("RefreshDateTime", refreshdatetime);

        string GetPrescriptionAttachmentsApiMethodName = ApiConstants.GetPrescriptionAttachments;
        // Waits synchronously on the connectivity check. When it fails, an error is reported and
        // the method returns false without calling the API.
        if(Utils.CheckInternet().Result==true)
        {
        try
        {
          GetMyMedicinesPrescriptionListModel PrescriptionPhotosApi = await DoctorInfoApiServices.GetPresPhotosAPISt(RefreshDateTimeInfo, GetPrescriptionAttachmentsApiMethodName);

          if (PrescriptionPhotosApi.ObjMyPrescAttachmentsList.Count > 0 || PrescriptionPhotosApi.ObjMyPreAttachmentDeleteList.Count > 0)
          {
            // The refresh row takes its id and apiname from the global row when that row exists.
            presclastrefreshapi InsertPresRefresh = new presclastrefreshapi();
            // If no global row exists, id and apiname are left at their defaults.
            if (ObjLastRefresh.Count > 0)
            {
              InsertPresRefresh.id = ObjLastRefresh[0].id;
              InsertPresRefresh.apiname = ObjLastRefresh[0].apiname;
            }
            InsertPresRefresh.prescid = prescid;

            

            // Photo files go into the "PrescPhoto" folder, which is handed to the insert so the
            // stored rows and files go together.
            IFolder FilePrescating = await PCLHsFileSystem.CreateThumbnailBytesImagesFolder("PrescPhoto");

            insertresult = await UserDoctorDBServices.InsertPrescPhotosAsyncToDB(PrescriptionPhotosApi.ObjMyPrescAttachmentsList, FilePrescating);

            // Only the first attachment's RefreshDateTime is saved, and only once the attachments
            // are stored, so the order the server returns the list in decides the next cut-off. A
            // response with deletions only leaves the stored timestamp unchanged.
            if (insertresult && PrescriptionPhotosApi.ObjMyPrescAttachmentsList.Count > 0)
            {
              InsertPresRefresh.lastupdateddate = PrescriptionPhotosApi.ObjMyPrescAttachmentsList[0].RefreshDateTime;
              Services.DataBase.DBServices.LastRefreshDBServices.UpdatePrePhotoLastRefresh(InsertPresRefresh);
            }

            // Deletions run even when the insert failed. Their own try block keeps a delete error
            // from changing the returned result.
            try
            {

              if (PrescriptionPhotosApi.ObjMyPreAttachmentDeleteList.Count > 0)
              {

                // The boolean from DeletePrePhotosList is not used here.
                DeletePrePhotosList(PrescriptionPhotosApi.ObjMyPreAttachmentDeleteList);

              }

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
        }else{
            ReportError("Please Check Internet...");
          }

      }
      catch (Exception ex)
      {
        ex.Message.ToString();
      }
      
      return insertresult;

    }

    /// <summary>
    /// Deletes the rows one attachment at a time through a parameterised statement on the shared
    /// connection. The result is true once any delete has run, and false for an empty list. An
    /// exception stops the loop and leaves the rows already removed deleted.
    /// </summary>
    public bool DeletePrePhotosList(IList<ObjMyPreAttachmentDeleteList> prephotolist)
    {
      bool DeleteAttachmentsResult = false;
      try
      {

        for (int i = 0; i < prephotolist.Count; i++)
        {

          ApiConstants._gbconnection.Execute("delete from uploadprescriptionattachments where prescriptionattachmentid = ? ", prephotolist[i].UploadPrescriptionAttachmentId);
          DeleteAttachmentsResult = true;

        }

      }
      catch (Exception ex)
      {
        ex.Message.ToString();
      }

      return DeleteAttachmentsResult;
    }

	/// <summary>
	/// The reporter is resolved from the Mvx container on every call, so it must be registered
	/// before the first error.
	/// </summary>
	public void ReportError(string error)
    {
      IErrorReporter _errorReporter = Mvx.Resolve<IErrorReporter>();
      _errorReporter.ReportError(error);
	}

    private MvxCommand _GoPreHomeCommand;

    public ICommand GoPreHomeCommand
    {
        get
        {
            // The command is created on first access and then reused.
            _GoPreHomeCommand = _GoPreHomeCommand ?? new MvxCommand(() => GotoPreHome());
            return _GoPreHomeCommand;
        }
    }

    /// <summary>
    /// Clears every FAI id, FAIID included, so the next screen starts with no record selected, then
    /// closes this view before showing MainViewModel.
    /// </summary>
    public void GotoPreHome()
    {
        ApiConstants.FAIRepID = 0;
        ApiConstants.FAIPreID = 0;
        ApiConstants.FAIMedID = 0;
        ApiConstants.FAIMedSOSID = 0;
        ApiConstants.FAIRPMPosition = 0;
        ApiConstants.FAIID = 0;

        this.Close(this);
                    
        ShowViewModel<ViewModels.Base.MainViewModel>();
    }

    private MvxCommand _GoPreBackCommand;

    public ICommand GoPreBackCommand
    {
      get
      {
        _GoPreBackCommand = _GoPreBackCommand ?? new MvxCommand(() => GotoPreBack());
        return _GoPreBackCommand;
      }
    }

    /// <summary>
    /// Clears the same ids as GotoPreHome except FAIID, so the FAI record stays selected for the
    /// screen this one returns to.
    /// </summary>
    public void GotoPreBack()
    {
      ApiConstants.FAIRepID = 0;
      ApiConstants.FAIPreID = 0;
      ApiConstants.FAIMedID = 0;
      ApiConstants.FAIMedSOSID = 0;
      ApiConstants.FAIRPMPosition = 0;

      this.Close(this);
    }      
  }
}
