/*
 * Fills the fields of an offer detail screen (name, dates, description and thumbnail bytes) from
 * offer lists that other code leaves in ApiConstants. The constructor first loads from the online
 * or offline list chosen by ApiConstants.FromPharmacyList. Then, depending on
 * ApiConstants.OffersNavFrom, it copies one more list and overwrites the fields from it. Only the
 * first item of any list is read, and each setter raises a property change so bound views refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using MvvmCross.Core.ViewModels;
using CynoRex.PCLUtils;
using CynoRex.Models.WebApiModelAsync;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.ViewModels
{
    public class OffersprofileViewModel : MvxViewModel
    {
        /// <summary>
        /// Set from the constructor argument; none of the methods below call it.
        /// </summary>
        public IPharmacyDBServices _iPharmacyDBServices;

        /// <summary>
        /// Replaced by a copy of ApiConstants.OnlineOfferDetailsList when the online branch runs,
        /// otherwise it stays empty.
        /// </summary>
        public List<PharmacyOffers> PharmacyofferdetailsList = new List<PharmacyOffers>();

        string _OfferName;
        public string OfferName
        {
            get { return _OfferName; }
            set
            {
                _OfferName = value;
                RaisePropertyChanged(() => OfferName);
            }
        }

        string _StartDate;
        public string StartDate
        {
            get { return _StartDate; }
            set
            {
                _StartDate = value;
                RaisePropertyChanged(() => StartDate);
            }
        }

        string _EndDate;
        public string EndDate
        {
            get { return _EndDate; }
            set
            {
                _EndDate = value;
                RaisePropertyChanged(() => EndDate);
            }
        }

        byte[] _bytes;
        /// <summary>
        /// Thumbnail image data, assigned directly from a byte source or, for respond details,
        /// decoded from Base64 text.
        /// </summary>
        public byte[] bytes
        {
            get { return _bytes; }
            set
            {
                _bytes = value;
                RaisePropertyChanged(() => bytes);
            }
        }

        string _Description;
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                RaisePropertyChanged(() => Description);
            }
        }


        /// <summary>
        /// Filled from ApiConstants.OfflineOfferDetailsList whenever FromPharmacyList is anything
        /// other than "Yes".
        /// </summary>
        public List<pharmacyofferdetails> PharmacyofferOfflinedetailsList = new List<pharmacyofferdetails>();

        /// <summary>
        /// These three lists start empty, and each is filled only by the constructor branch that
        /// matches OffersNavFrom, so the other two stay empty.
        /// </summary>
        List<orderresponsepromoslist> GetOfferDetails = new List<orderresponsepromoslist>();

        List<comparerespondedpharmacyofferdetails> GetCompareOfferDetails = new List<comparerespondedpharmacyofferdetails>();

        List<mrmedicineresponsesofferslist> GetConfOfferDetails = new List<mrmedicineresponsesofferslist>();

        public OffersprofileViewModel(IPharmacyDBServices iPharmacyDBServices)
        {
            _iPharmacyDBServices = iPharmacyDBServices;

            // Runs before the branch below, so a matching branch whose list has items overwrites
            // these values. For example, with OffersNavFrom set to "ConfirmDetails" and one
            // confirm item, OfferName ends as that item's name. With no match or an empty list,
            // the values set by this call stay.
            offersViewbyhID(ApiConstants.PharmacyofferdetailsId);

            if (ApiConstants.OffersNavFrom == "RespondDetails")
            {
                GetOfferDetails = ApiConstants.ResponOfferDetails;

                OfferDetailsView();
            }
            else if (ApiConstants.OffersNavFrom == "ConfirmDetails")
            {
                GetConfOfferDetails = ApiConstants.ConfirmOfferDetails;

                ConfirmOfferDetails();
            }
            else if (ApiConstants.OffersNavFrom == "CompareDetails")
            {
                GetCompareOfferDetails = ApiConstants.CompareOfferDetails;

                CompareOfferDetailsView();
            }

        }

        public async void offersViewbyhID(int i)
        {
            // The comparison is exact and case-sensitive, so "yes" or null falls through to the
            // offline branch.
            if (ApiConstants.FromPharmacyList == "Yes")
            {
                PharmacyofferdetailsList = ApiConstants.OnlineOfferDetailsList.ToList();
                if (PharmacyofferdetailsList.Count > 0)
                {
                    OfferName = PharmacyofferdetailsList[0].PromoOfferName;

                    StartDate = PharmacyofferdetailsList[0].StartDate;

                    EndDate = PharmacyofferdetailsList[0].EndDate;

                    Description = PharmacyofferdetailsList[0].Description;

                    // Online items also publish their large image URL into shared ApiConstants
                    // state; the offline branch leaves that value untouched.
                    ApiConstants.PhotoFullURLforOfferImage = PharmacyofferdetailsList[0].LargeImgBlobURL;

                    bytes = PharmacyofferdetailsList[0].ThumbnailBytes;
                }
            }
            else
            {
                PharmacyofferOfflinedetailsList = ApiConstants.OfflineOfferDetailsList.ToList();
                if (PharmacyofferOfflinedetailsList.Count > 0)
                {
                    OfferName = PharmacyofferOfflinedetailsList[0].PromoOfferName;

                    StartDate = PharmacyofferOfflinedetailsList[0].StartDate;

                    EndDate = PharmacyofferOfflinedetailsList[0].EndDate;

                    Description = PharmacyofferOfflinedetailsList[0].Description;

                    bytes = PharmacyofferOfflinedetailsList[0].ThumbnailBytes;
                }

            }

        }

       

        public void OfferDetailsView()
        {
            // An empty list changes no field.
            if (GetOfferDetails.Count > 0)
            {
                OfferName = GetOfferDetails[0].PromoOfferName;
                // Any exception here is caught and discarded, so the field keeps its earlier value
                // and the remaining fields still load.
                try
                {
                    StartDate = GetOfferDetails[0].StartDate;
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }

                try
                {
                    EndDate = GetOfferDetails[0].EndDate;
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }

                Description = GetOfferDetails[0].Description;
                try
                {
                    // For this source ThumbnailBytes is Base64 text. A null or malformed string
                    // makes FromBase64String throw; that exception is caught, so bytes keeps
                    // whatever offersViewbyhID set.
                    bytes = Convert.FromBase64String(GetOfferDetails[0].ThumbnailBytes);
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }
            }
        }

        public void ConfirmOfferDetails()
        {
            if (GetConfOfferDetails.Count > 0)
            {
                OfferName = GetConfOfferDetails[0].PromoOfferName;
                try
                {
                    StartDate = GetConfOfferDetails[0].StartDate;
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }
                try
                {
                    EndDate = GetConfOfferDetails[0].EndDate;
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }

                Description = GetConfOfferDetails[0].Description;
                try
                {
                    // Unlike the respond-details source, this thumbnail is assigned as it is,
                    // without decoding.
                    bytes = GetConfOfferDetails[0].ThumbnailBytes;
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }

            }
        }

        public void CompareOfferDetailsView()
        {
            // Follows the same pattern as ConfirmOfferDetails: only the first item is read, and
            // nothing changes when the list is empty.
            if (GetCompareOfferDetails.Count > 0)
            {
                OfferName = GetCompareOfferDetails[0].PromoOfferName;
                try
                {
                    StartDate = GetCompareOfferDetails[0].StartDate;
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }
                try
                {
                    EndDate = GetCompareOfferDetails[0].EndDate;
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }

                Description = GetCompareOfferDetails[0].Description;
                try
                {
                    bytes = GetCompareOfferDetails[0].ThumbnailBytes;
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                }
            }
        }
    }
}
