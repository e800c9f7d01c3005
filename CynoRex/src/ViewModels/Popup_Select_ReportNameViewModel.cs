/*
 * Lets the user pick a report type or a diagnostic center from a master list, or type a custom
 * name, and writes the choice into shared ApiConstants fields. ApiConstants.ReportTypeTxtV picks
 * the mode: true uses the report-test masters with MyReportType fields, and false uses the
 * diagnostic masters with DiagnosticCenter fields. The constructor restores the saved choice. The
 * otherReportname and ReportTypeListSelect setters keep the typed name and the selection from
 * conflicting. select() checks the combination, saves it and closes the popup, or shows an error
 * and leaves it open. FromEdit changes the result only in select, where the non-edit path also
 * resets SearchFromMyReports.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using MvvmCross.Platform;

namespace CynoRex.ViewModels
{
    public class Popup_Select_ReportNameViewModel : MvxViewModel
    {
        /// <summary>
        /// Used only in the constructor, to load the master lists.
        /// </summary>
        private readonly IJalriVikDBServices _jalriVikdbservices;

        /// <summary>
        /// Free-text name, used alongside the list item with id 5 or instead of any selection.
        /// </summary>
        private string _otherReportname;
        public string otherReportname
        {
            get { return _otherReportname; }

            // Typing a non-empty name resets the selection to ReportTypeList[0] unless the current
            // item has id 5. Both the FromEdit and ReportTypeTxtV branches below do the same
            // thing. This relies on entry 0 having id 0: then ReportTypeListSelect's setter stops
            // there. If entry 0 had any other id besides 5, that setter would set this name back
            // to "".
            set
            {
                _otherReportname = value;
                RaisePropertyChanged(() => otherReportname);
                // The guard skips the reset when the name is cleared, including the clearing done
                // by ReportTypeListSelect's setter, which keeps the two setters from looping.
                if (otherReportname != "")
                {
                    if (ApiConstants.FromEdit == "Yes")
                    {
                        if (ApiConstants.ReportTypeTxtV)
                        {
                            // For example, if the item with id 5 is selected and the user types
                            // "Thyroid", the selection stays and the typed name is kept alongside
                            // it.
                            if (ReportTypeListSelect.id != 5)
                            {
                                ReportTypeListSelect = ReportTypeList[0];
                            }
                        }
                        else
                        {
                            if (ReportTypeListSelect.id != 5)
                            {
                                ReportTypeListSelect = ReportTypeList[0];
                            }
                        }
                        // A second notification after the one the setter itself raises, so the
                        // view refreshes its picker even when the same item is reassigned.
                        RaisePropertyChanged(() => ReportTypeListSelect);
                    }
                    else
                    {
                        if (ApiConstants.ReportTypeTxtV)
                        {
                            if (ReportTypeListSelect.id != 5)
                            {
                                ReportTypeListSelect = ReportTypeList[0];
                            }
                        }
                        else
                        {
                            if (ReportTypeListSelect.id != 5)
                            {
                                ReportTypeListSelect = ReportTypeList[0];
                            }
                        }
                        RaisePropertyChanged(() => ReportTypeListSelect);
                    }
                }
            }
        }

        /// <summary>
        /// Replaced wholesale in the constructor. The constructor indexes it by saved id, so an
        /// item's position is assumed to equal its id.
        /// </summary>
        private List<MasterDataModel> _ReportTypeList = new List<MasterDataModel>();
        public List<MasterDataModel> ReportTypeList { get { return _ReportTypeList; } set { _ReportTypeList = value; RaisePropertyChanged(() => ReportTypeList); } }

        /// <summary>
        /// Starts as a default item, which has id 0 unless MasterDataModel says otherwise, so the
        /// id checks below do not fail on null before the constructor assigns it.
        /// </summary>
        private MasterDataModel _ReportTypeListSelect = new MasterDataModel();
        public MasterDataModel ReportTypeListSelect
        {
            get { return _ReportTypeListSelect; }

            // Choosing an item with an id other than 0 or 5 clears the typed name. Choosing id 0
            // or id 5 leaves the name as it is. The FromEdit and ReportTypeTxtV branches below all
            // behave the same way.
            set
            {
                _ReportTypeListSelect = value;
                RaisePropertyChanged(() => ReportTypeListSelect);
                // Id 0 is the position the name setter resets to, so skipping it here keeps a
                // freshly typed name from being erased.
                if (_ReportTypeListSelect.id != 0)
                {
                    if (ApiConstants.FromEdit == "Yes")
                    {
                        if (ApiConstants.ReportTypeTxtV)
                        {
                            if (ReportTypeListSelect.id != 5)
                            {
                                // Setting "" re-enters the name setter, but its non-empty guard
                                // stops any further reset.
                                otherReportname = "";
                            }
                        }
                        else
                        {
                            if (ReportTypeListSelect.id != 5)
                            {
                                otherReportname = "";
                            }
                        }
                        // Notifies again so the text box shows the cleared name.
                        RaisePropertyChanged(() => otherReportname);
                    }
                    else
                    {
                        if (ApiConstants.ReportTypeTxtV)
                        {
                            if (ReportTypeListSelect.id != 5)
                            {
                                otherReportname = "";
                            }
                        }
                        else
                        {
                            if (ReportTypeListSelect.id != 5)
                            {
                                otherReportname = "";
                            }
                        }
                        RaisePropertyChanged(() => otherReportname);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the master list for the current mode and preselects the saved entry by using its
        /// id as a list index. For example, MyReportTypeId 3 selects ReportTypeList[3]. When the
        /// saved id is 5, it also restores the saved custom name. The backing fields are set
        /// directly, so the setters' cross-resets and notifications do not run during construction.
        /// </summary>
        public Popup_Select_ReportNameViewModel(IJalriVikDBServices jalriVikdbservices)
        {
            _jalriVikdbservices = jalriVikdbservices;

            if (ApiConstants.FromEdit == "Yes")
            {
                // In edit mode the report-test list is loaded first; in diagnostic mode the
                // assignment below replaces it.
                _ReportTypeList = _jalriVikdbservices.getReportTestMastersfromDB();

                if (ApiConstants.ReportTypeTxtV)
                {
                    if (ApiConstants.MyReportTypeId != 5)
                    {
                        // Precondition: the saved id must be a valid index into the loaded list,
                        // or this indexing throws.
                        _ReportTypeListSelect = _ReportTypeList[ApiConstants.MyReportTypeId];
                    }
                    else if (ApiConstants.MyReportTypeId == 5)
                    {
                        _ReportTypeListSelect = _ReportTypeList[ApiConstants.MyReportTypeId];
                        // Only id 5 restores a saved custom name; any other id leaves the name
                        // null.
                        _otherReportname = ApiConstants.MyReportTypeUDName;
                    }
                }
                else
                {
                    _ReportTypeList = _jalriVikdbservices.getDiagnosticMastersfromDB();

                    if (ApiConstants.DiagnosticCenterId != 5)
                    {
                        _ReportTypeListSelect = _ReportTypeList[ApiConstants.DiagnosticCenterId];
                    }
                    else if (ApiConstants.DiagnosticCenterId == 5)
                    {
                        _ReportTypeListSelect = _ReportTypeList[ApiConstants.DiagnosticCenterId];
                        _otherReportname = ApiConstants.DiagnosticCenterUDName;
                    }
                }
            }
            else
            {
                // The non-edit path builds the same state as the edit path above.
                if (ApiConstants.ReportTypeTxtV)
                {
                    _ReportTypeList = _jalriVikdbservices.getReportTestMastersfromDB();

                    if (ApiConstants.MyReportTypeId != 5)
                    {
                        _ReportTypeListSelect = _ReportTypeList[ApiConstants.MyReportTypeId];
                    }
                    else if (ApiConstants.MyReportTypeId == 5)
                    {
                        _ReportTypeListSelect = _ReportTypeList[ApiConstants.MyReportTypeId];
                        _otherReportname = ApiConstants.MyReportTypeUDName;
                    }
                }
                else
                {
                    _ReportTypeList = _jalriVikdbservices.getDiagnosticMastersfromDB();

                    if (ApiConstants.DiagnosticCenterId != 5)
                    {
                        _ReportTypeListSelect = _ReportTypeList[ApiConstants.DiagnosticCenterId];
                    }
                    else if (ApiConstants.DiagnosticCenterId == 5)
                    {
                        _ReportTypeListSelect = _ReportTypeList[ApiConstants.DiagnosticCenterId];
                        _otherReportname = ApiConstants.DiagnosticCenterUDName;
                    }
                }
            }
        }

        private MvxCommand _SelectCommand;

        public ICommand SelectCommand
        {
            get
            {
                // Created on first access and cached, so bindings share a single command instance.
                _SelectCommand = _SelectCommand ?? new MvxCommand(select);
                return _SelectCommand;
            }
        }

        /// <summary>
        /// Validates the pair (selected id, typed name) in four cases and saves the result to
        /// ApiConstants. Case 1: id 0 with no name gives an error. Case 2: a selected item plus a
        /// typed name is accepted only if the item's title is "Others". Case 3: a selected item
        /// with no name saves the item's title as the name, unless the title is "Others". Case 4:
        /// no selection but a typed name saves the name with id 5.
        /// </summary>
        public void select()
        {
            // Normalising null to "" lets every case below compare against "" alone. The
            // assignment goes through the setter, which skips its reset for "".
            if(otherReportname ==null)
            {
                otherReportname = "";
            }
            if (ApiConstants.FromEdit == "Yes")
            {
                if (ApiConstants.ReportTypeTxtV)
                {
                    // Nothing chosen and nothing typed: show an error and keep the popup open with
                    // nothing saved.
                    if (_ReportTypeListSelect.id == 0 && otherReportname == "")
                    {
                        ReportError("Please select Report Type");
                        return;
                    }
                    else if (_ReportTypeListSelect.id != 0 && otherReportname != "")
                    {
                        // A typed name is saved together with the chosen item only when that item
                        // is titled "Others". Any other item combined with typed text is rejected.
                        if (_ReportTypeListSelect.title == "Others" && otherReportname != "")
                        {
                            ApiConstants.MyReportTypeUDName = otherReportname;
                            ApiConstants.MyReportTypeId = _ReportTypeListSelect.id;
                            Close(this);
                        }
                        else
                        {
                            ReportError("Please select any one values of Report Type");
                            return;
                        }
                    }
                    else if (_ReportTypeListSelect.id != 0 && otherReportname == "")
                    {
                        // "Others" with no typed name cannot be saved, because it would leave no
                        // meaningful name.
                        if (_ReportTypeListSelect.title == "Others" && otherReportname == "")
                        {
                            ReportError("Please Enter Report Name");
                            return;
                        }
                        else
                        {
                            // Example: the item {id 2, title "ECG"} with an empty name saves
                            // MyReportTypeUDName "ECG" and MyReportTypeId 2.
                            ApiConstants.MyReportTypeUDName = _ReportTypeListSelect.title;
                            ApiConstants.MyReportTypeId = _ReportTypeListSelect.id;
                            Close(this);
                        }
                    }
                    else if (_ReportTypeListSelect.id == 0 && otherReportname != "")
                    {
                        // Typed text with no selection is stored under id 5, which the constructor
                        // later uses to restore the typed name.
                        ApiConstants.MyReportTypeUDName = otherReportname;
                        ApiConstants.MyReportTypeId = 5;
                        Close(this);
                    }
                }
                else
                {
                    // Diagnostic mode runs the same four cases, saving to the DiagnosticCenter
                    // fields instead.
                    if (_ReportTypeListSelect.id == 0 && otherReportname == "")
                    {
                        ReportError("Please select Diagnostic Center");
                        return;
                    }
                    else if (_ReportTypeListSelect.id != 0 && otherReportname != "")
                    {
                        if (_ReportTypeListSelect.title == "Others" && otherReportname != "")
                        {
                            ApiConstants.DiagnosticCenterUDName = otherReportname;
                            ApiConstants.DiagnosticCenterId = _ReportTypeListSelect.id;
                            Close(this);
                        }
                        else
                        {
                            ReportError("Please select any one values of Diagnostic Center");
                            return;
                        }
                    }
                    else if (_ReportTypeListSelect.id != 0 && otherReportname == "")
                    {
                        if (_ReportTypeListSelect.title == "Others" && otherReportname == "")
                        {
                            ReportError("Please Enter Diagnostic Center");
                            return;
                        }
                        else
                        {
                            ApiConstants.DiagnosticCenterUDName = _ReportTypeListSelect.title;
                            ApiConstants.DiagnosticCenterId = _ReportTypeListSelect.id;
                            Close(this);
                        }
                    }
                    else if (_ReportTypeListSelect.id == 0 && otherReportname != "")
                    {
                        ApiConstants.DiagnosticCenterUDName = otherReportname;
                        ApiConstants.DiagnosticCenterId = 5;
                        Close(this);
                    }
                }
            }
            else
            {
                if (ApiConstants.ReportTypeTxtV)
                {
                    if (_ReportTypeListSelect.id == 0 && otherReportname == "")
                    {
                        ReportError("Please select Report Type");
                        return;
                    }
                    else if (_ReportTypeListSelect.id != 0 && otherReportname != "")
                    {
                        if (_ReportTypeListSelect.title == "Others" && otherReportname != "")
                        {
                            ApiConstants.MyReportTypeUDName = otherReportname;
                            ApiConstants.MyReportTypeId = _ReportTypeListSelect.id;
                            // Both branches close the popup. The difference is that "Yes" is
                            // consumed and reset to "", so the flag applies to a single selection
                            // only.
                            if (ApiConstants.SearchFromMyReports == "Yes")
                            {
                                ApiConstants.SearchFromMyReports = "";
                                Close(this);
                            }
                            else
                            {
                                Close(this);
                            }
                        }
                        else
                        {
                            ReportError("Please select any one values of Report Type");
                            return;
                        }
                    }
                    else if (_ReportTypeListSelect.id != 0 && otherReportname == "")
                    {
                        if (_ReportTypeListSelect.title == "Others" && otherReportname == "")
                        {
                            ReportError("Please Enter Report Name");
                            return;
                        }
                        else
                        {
                            ApiConstants.MyReportTypeUDName = _ReportTypeListSelect.title;
                            ApiConstants.MyReportTypeId = _ReportTypeListSelect.id;
                            if (ApiConstants.SearchFromMyReports == "Yes")
                            {
                                ApiConstants.SearchFromMyReports = "";
                                Close(this);
                            }
                            else
                            {
                                Close(this);
                            }
                        }
                    }
                    else if (_ReportTypeListSelect.id == 0 && otherReportname != "")
                    {
                        ApiConstants.MyReportTypeUDName = otherReportname;
                        ApiConstants.MyReportTypeId = 5;
                        if (ApiConstants.SearchFromMyReports == "Yes")
                        {
                            ApiConstants.SearchFromMyReports = "";
                            Close(this);
                        }
                        else
                        {
                            Close(this);
                        }
                    }
                }
                else
                {
                    // Same four cases for diagnostic centers, each also consuming
                    // SearchFromMyReports.
                    if (_ReportTypeListSelect.id == 0 && otherReportname == "")
                    {
                        ReportError("Please select Diagnostic Center");
                        return;
                    }
                    else if (_ReportTypeListSelect.id != 0 && otherReportname != "")
                    {
                        if (_ReportTypeListSelect.title == "Others" && otherReportname != "")
                        {
                            ApiConstants.DiagnosticCenterUDName = otherReportname;
                            ApiConstants.DiagnosticCenterId = _ReportTypeListSelect.id;
                            if (ApiConstants.SearchFromMyReports == "Yes")
                            {
                                ApiConstants.SearchFromMyReports = "";
                                Close(this);
                            }
                            else
                            {
                                Close(this);
                            }
                        }
                        else
                        {
                            ReportError("Please select any one values of Diagnostic Center");
                            return;
                        }
                    }
                    else if (_ReportTypeListSelect.id != 0 && otherReportname == "")
                    {
                        if (_ReportTypeListSelect.title == "Others" && otherReportname == "")
                        {
                            ReportError("Please Enter Diagnostic Center");
                            return;
                        }
                        else
                        {
                            ApiConstants.DiagnosticCenterUDName = _ReportTypeListSelect.title;
                            ApiConstants.DiagnosticCenterId = _ReportTypeListSelect.id;
                            if (ApiConstants.SearchFromMyReports == "Yes")
                            {
                                ApiConstants.SearchFromMyReports = "";
                                Close(this);
                            }
                            else
                            {
                                Close(this);
                            }
                        }
                    }
                    else if (_ReportTypeListSelect.id == 0 && otherReportname != "")
                    {
                        ApiConstants.DiagnosticCenterUDName = otherReportname;
                        ApiConstants.DiagnosticCenterId = 5;
                        if (ApiConstants.SearchFromMyReports == "Yes")
                        {
                            ApiConstants.SearchFromMyReports = "";
                            Close(this);
                        }
                        else
                        {
                            Close(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on every call and passes the
        /// message through. Callers return right after, so no ApiConstants field changes.
        /// </summary>
        public void ReportError(string error)
        {
            var dialogs = Mvx.Resolve<IErrorReporter>();
            dialogs.ReportError(error);
        }
    }
}
