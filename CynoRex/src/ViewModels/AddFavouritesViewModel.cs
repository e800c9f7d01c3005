/*
 * Collects a new favourite address from the form, validates it and posts it as a JSON object to
 * the save-favourites web API. The constructor loads the logged-in user's rows and the
 * address-type list from local database services, and prefills AddressName from shared
 * ApiConstants state. SaveClickMethod later reads that user row for the UserID, CreatedBy and
 * UpdatedBy fields. Choosing an address type toggles othersView, and SubmitEnable is switched off
 * while a save runs and back on when it ends. The save also writes the composed address into
 * ApiConstants fields that other screens share.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Models;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Validations;
using System.Windows.Input;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using Newtonsoft.Json.Linq;
using System.Net.Http;

namespace CynoRex.ViewModels
{
    public class AddFavouritesViewModel : MvxViewModel
    {
        /// <summary>
        /// Bound visibility flag for the extra address-name input; only the TypeOfAddressSelect
        /// setter and the constructor change it.
        /// </summary>
        private bool _othersView;
        public bool othersView
        {
            get { return _othersView; }
            set
        {
            _othersView = value;
            RaisePropertyChanged(() => othersView); ;
        } 
        }
        private string _NewAddress;
        private string _AddressName;
        private string _DoorNo;

        private bool _SubmitEnable;

        /// <summary>
        /// Address types offered for selection, filled once in the constructor.
        /// </summary>
        List<MasterDataModel> _TypeOfAddress = new List<MasterDataModel>();
        public List<MasterDataModel> TypeOfAddress
        {
            get { return _TypeOfAddress; }
            set
            {
                _TypeOfAddress = value;
                RaisePropertyChanged(() => TypeOfAddress);
            }
        }

        /// <summary>
        /// Starts as an empty model rather than null, so SaveClickMethod can read its id even if
        /// the user never picks a type.
        /// </summary>
        MasterDataModel _TypeOfAddressSelect = new MasterDataModel();
        public MasterDataModel TypeOfAddressSelect
        {
            get { return _TypeOfAddressSelect; }
            set
            {
                _TypeOfAddressSelect = value;
                RaisePropertyChanged(() => TypeOfAddressSelect);
                // Id 4 is the only type that shows the othersView input; every other id hides it.
                if (_TypeOfAddressSelect.id == 4)
                {
                    othersView = true;
                }
                else
                {
                    othersView = false;
                }
            }
        }

        /// <summary>
        /// Like AddressName and DoorNo, this setter raises no change notification, so the property
        /// carries values from the view into the save.
        /// </summary>
        public string NewAddressName
        {
            get { return _NewAddress; }
            set
            {
                _NewAddress = value;
            }
        }

        public string AddressName
        {
            get { return _AddressName; }
            set
            {
                _AddressName = value;
            }
        }

        public string DoorNo
        {
            get { return _DoorNo; }
            set
            {
                _DoorNo = value;
            }
        }

        public bool SubmitEnable
        {
            get { return _SubmitEnable; }
            set
            {
                _SubmitEnable = value;
                RaisePropertyChanged(() => SubmitEnable);
            }
        }

        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        private MvxCommand _SaveClick;
        public ICommand SaveClick
        {
            get
            {
                _SaveClick = _SaveClick ?? new MvxCommand(SaveClickMethod);
                return _SaveClick;
            }
        }

        private readonly IUserInfoDBServices _userInfoDBservices;
        private IJalriVikDBServices _jalriVikdbservices;

        /// <summary>
        /// The whole body sits in a try, so any failure, including a missing login row, ends in the
        /// failure toast with the button re-enabled.
        /// </summary>
        private async void SaveClickMethod()
        {
            try
            {
                // Disabled first so the button can't start a second save while this one runs;
                // every exit path below sets it back to true.
                SubmitEnable = false;
                myfavourites objfav = new myfavourites();
                // Place id sent with the favourite: the pharmacy id when one is set, otherwise the
                // delivery id.
                string PlaceIDForPharmacy = "";
                if (ApiConstants.Google_PlaceIDforPharmacy != "")
                {
                    PlaceIDForPharmacy = ApiConstants.Google_PlaceIDforPharmacy;
                }
                else
                {
                    PlaceIDForPharmacy = ApiConstants.Google_PlaceIDforDelivery;
                }
                objfav.AddressName = AddressName;
                objfav.AddressTypeID = TypeOfAddressSelect.id;
                objfav.NewAddressName = NewAddressName;
                objfav.Address = DoorNo;
                // Validation sees the raw values, before a null AddressName or Address is replaced
                // with an empty string below; an empty result means the input passed.
                string validation = RegistrationValidations.FavouritetValidation(objfav);

                if (objfav.AddressName == null)
                {
                    objfav.AddressName = "";
                }
                if (objfav.Address == null)
                {
                    objfav.Address = "";
                }
                if (validation == "")
                {
                    // Example: DoorNo "12B" gives FinalAddress "12B," followed by a line break,
                    // while an empty DoorNo leaves FinalAddress empty, so no stray comma appears.
                    if (objfav.Address == "")
                    {
                        ApiConstants.FinalAddress = objfav.Address;
                    }
                    else
                    {
                        ApiConstants.FinalAddress = objfav.Address + ",\r\n";
                    }
                 

                    objfav.Address = ApiConstants.FinalAddress;

                    var favouritesave = new JObject();


                    // FavouritesID is sent as "0"; UserID, CreatedBy and UpdatedBy all come from
                    // the first login row loaded in the constructor.
                    favouritesave.Add("FavouritesID", "0");
                    favouritesave.Add("AddressTypeID", TypeOfAddressSelect.id);
                    favouritesave.Add("UserID", LoginDetailsFromDB[0].userid);
                    favouritesave.Add("GooglePlaceID", PlaceIDForPharmacy);
                    favouritesave.Add("Address", objfav.Address);
                    favouritesave.Add("OtherAddress", objfav.NewAddressName);
                    favouritesave.Add("AddressName", objfav.AddressName);
                    favouritesave.Add("CreatedBy", LoginDetailsFromDB[0].userid);
                    favouritesave.Add("UpdatedBy", LoginDetailsFromDB[0].userid);
                    string savefavouritesurl = ApiConstants.SaveFavourites;
                    SuccessResult addresponse = new SuccessResult();

                    // Set before the network call, so it holds the new address even if the save
                    // fails; continuing the example, it becomes "12B," plus a line break plus
                    // AddressName.
                    ApiConstants.DeliveryToAdress = ApiConstants.FinalAddress + objfav.AddressName;

                    // Without a connection no request is made and the button is re-enabled with no
                    // message.
                    if (Utils.CheckInternet().Result == true)
                    {
                        addresponse = await PharmacyApiServices.SaveDetails(favouritesave, savefavouritesurl);

                        if (addresponse.IsSuccessful == true)
                        {
                            // When locationfromorder is non-empty, it and Addlocatin are cleared
                            // after closing, so the next save takes the plain branch.
                            if (ApiConstants.locationfromorder != "")
                            {
                                this.Close(this);
                                ToastMessage("Added Successfully...");
                                ApiConstants.locationfromorder = "";
                                ApiConstants.Addlocatin = "";
                                
                            }
                            else
                            {
                                ToastMessage("Added Successfully...");
                                this.Close(this);
                            }
                        }
                        // Reached on success and on an unsuccessful response alike; an
                        // unsuccessful response closes nothing and shows no toast.
                        SubmitEnable = true;
                    }
                    else
                    {
                        SubmitEnable = true;
                    }
                }
                else
                {
                    SubmitEnable = true;
                    ToastMessage(validation);
                }

            }
            catch (Exception)
            {
                SubmitEnable = true;
                ToastMessage("Adding Failed, Please Try Again...");
            }
        }


        /// <summary>
        /// Resolves IErrorReporter from the MvvmCross container on each call; used here for success
        /// and failure messages alike.
        /// </summary>
        public void ToastMessage(string error)
        {
            Mvx.Resolve<IErrorReporter>().ReportError(error);
        }

        /// <summary>
        /// Filled by GetLoginDetails in the constructor; SaveClickMethod reads only element 0.
        /// </summary>
        List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();


        public AddFavouritesViewModel(IJalriVikDBServices jalriVikdbservices, IUserInfoDBServices userInfoDBservices)
        {
            SubmitEnable = true;
            _userInfoDBservices = userInfoDBservices;
            _jalriVikdbservices = jalriVikdbservices;
            othersView = false;
            // Must run before any save, since SaveClickMethod indexes LoginDetailsFromDB.
            GetLoginDetails();
            int value = 0;
            AddressName = ApiConstants.RefineAddress;
            // The 0 argument is passed unchanged to the database service.
            TypeOfAddress = _jalriVikdbservices.Getaddresstypeexceptprofile(value);
        }

        public void GetLoginDetails()
        {
            LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
        }


    }
}
