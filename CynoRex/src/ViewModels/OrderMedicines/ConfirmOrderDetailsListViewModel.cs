/*
 * Shows a pharmacy's response to a medicine order for the user to confirm, and then posts that
 * confirmation to the server. The constructor loads the login row and then starts DataFromDB,
 * which is async void and runs on its own. DataFromDB reads the response, its promos and the
 * medicines from the local database, all keyed by ApiConstants.OrderRespondID. It then sums price
 * and discount over the checked items in the shared ApiConstants medicine lists and fills the
 * display strings. ConfirmOrderNewMethod depends on those sums and on OrderRespondedDetails[0], so
 * it must run only after DataFromDB has finished. On success it posts the order, deletes the
 * cached response rows, sends push messages and clears the shared lists, which GoHome and Close
 * also clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MvvmCross.Core.ViewModels;
using PCLStorage;
using CynoRex.PCLUtils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Models;
using CynoRex.Services.DataBase.DBInterfaces;
using System.Windows.Input;
using CynoRex.ViewModels.Base;
using CynoRex.Services.DataBase.Tables;
using SQLite;
using MvvmCross.Platform;
using CynoRex.Models.WebApiModelAsync;
using Plugin.Connectivity;
using System.Windows;
using CynoRex.ViewModels.Prescriptions;
using CynoRex.Services.WebApi.WebApiServices;
using CynoRex.Services.DataBase.DBServices;

namespace CynoRex.ViewModels.OrderMedicines{
    /// <summary>
    /// Keeps its state in instance fields and in static ApiConstants members that other screens
    /// also fill and read.
    /// </summary>
    public class ConfirmOrderDetailsListViewModel : MvxViewModel
    {
		#region Private Fields		
		private MvxCommand _HomeCommand;

		private MvxCommand _CloseCommand;

		/// <summary>
		/// Backs SaveEnable, which stays false while a confirmation is running and after one
		/// succeeds.
		/// </summary>
		private bool _SaveEnable;

		private bool _OTCView = false;

		private bool _MEDView = false;								

		private string _EstimatedCost;
		private string _DeliveryTO;
		private string _GrandTotal;
		private string _YouSaved;
		private string _Discount;
		private string _AdditionalDiscount;
		private string _PharmacyName;
		private string _Location;
		private string _PharmacyTimings;
		private string _ImageUrl;
		private string _DeliveryWithIn;
		private string _Remarks;
		private string _SpecialInstructions;
		private string _GSTAmount;
		private string _GSTPercentage;
		private string _PromoDiscountPrice;
		private string _DeliveryCharges;

		private bool _OffersLayout = false;

		/// <summary>
		/// Holds the prescription rows found for the response's MedicinePrescriptionID; presView
		/// turns on when there is at least one.
		/// </summary>
		private List<mymedicineprescription> _selectedPrescriptionfromDB = new List<mymedicineprescription>();

		private MvxCommand<mymedicineprescription> _selectedPrescriptionlistitem;
		private readonly IUserInfoDBServices _userInfoDBservices;
		private readonly ILastRefreshDBServices _lastrefreshDBServices;
		private readonly IJalriVikDBServices _jalriVikdbservices;
		private readonly IJalriVikApiServices _jalriVikapiservices;
		private readonly IPharmacyApiService _hsPharmacyApiServices;
		private readonly IPharmacyDBServices _hsPharmacyDBServices;
		private readonly IUserInfoApiServices _userInfoAPIservices;
		private readonly IUserDoctorDBServices _UserDoctorDbServices;
		private bool _presView = false;

		private List<orderresponsepromoslist> _getOrderResponsePromoslist = new List<orderresponsepromoslist>();

		private List<orderrespondeddetails> _OrderRespondedDetails = new List<orderrespondeddetails>();

		/// <summary>
		/// Filled once by the constructor. Element 0's userid and roleid go into every payload and
		/// push message, so an empty list makes those steps throw.
		/// </summary>
		private List<userlogindetails> LoginDetailsFromDB = new List<userlogindetails>();

		private bool InternetStatus = Utils.CheckInternet().Result;

		private bool _OrderDetailsRemarks = false;

		private bool _SIview = false;

		public PharmacyResponsesDetailsModel MyRespondedPharmaciesListapi = new PharmacyResponsesDetailsModel();
		private List<comparepharmacydetails> _comparepharmacydetails = new List<comparepharmacydetails>();

		private List<comparepharmacydetails> _comparepharmacyListFromDB = new List<comparepharmacydetails>();

		private List<comparerespondedpharmacyofferdetails> _compareofferdetails = new List<comparerespondedpharmacyofferdetails>();

		private List<userpersonaldetails> UserPersonalDetailsFromDB = new List<userpersonaldetails>();

		private List<digitizedmedicinesfromresponse> PrescribedMedicinesList = new List<digitizedmedicinesfromresponse>();

		private List<OTCmedicinesfromresponse> OTCMedicinesList = new List<OTCmedicinesfromresponse>();

		private comparepharmacydetails objpharmacydetails = new comparepharmacydetails();


		private List<respondedpharmacieslist> PharmaciesListDB = new List<respondedpharmacieslist>();

		/// <summary>
		/// Promo array sent as ObjOrderPromoOfferList. promoslist rebuilds it from
		/// OrderResponsePromosList each time it runs.
		/// </summary>
		private JArray JAConfirmedPromos = new JArray();

		private JObject JOConfirmedPromoslist = new JObject();

		/// <summary>
		/// Running sum of MedPrice over the checked prescribed items. DataFromDB adds to it and
		/// never resets it.
		/// </summary>
		public double PresCost = 0;

		/// <summary>
		/// Running sum of MedPrice over the checked OTC items, built the same way as PresCost.
		/// </summary>
		public double OtcCost = 0;

		/// <summary>
		/// Sum of DiscountValue over the checked items of both lists.
		/// </summary>
		public double Discountvalue = 0;

		/// <summary>
		/// Set to "Partial/Revised" just before the payload is built and sent as its ItemsAvailable
		/// field.
		/// </summary>
		private string ItemsAvailable;
		#endregion		

		#region Constructor
		/// <summary>
		/// The order of the calls matters: the login rows must be loaded before DataFromDB and
		/// ConfirmOrderNewMethod index them. DataFromDB is not awaited, so the constructor returns
		/// before the totals and pharmacy fields are filled.
		/// </summary>
		public ConfirmOrderDetailsListViewModel(IUserDoctorDBServices iuserDoctorDbServices, IUserInfoDBServices userInfoDBServices, IUserInfoApiServices userInfoAPIservices, IPharmacyDBServices hsPharmacyDBServices, IPharmacyApiService hsPharmacyApiServices, IJalriVikApiServices jalriVikapiservices, IJalriVikDBServices jalriVikdbservices, ILastRefreshDBServices lastrefreshDBServices)
		{
			OffersLayout = false;
			presView = false;
			SaveEnable = true;
			this._UserDoctorDbServices = iuserDoctorDbServices;
			this._hsPharmacyApiServices = hsPharmacyApiServices;
			this._hsPharmacyDBServices = hsPharmacyDBServices;
			this._jalriVikapiservices = jalriVikapiservices;
			this._lastrefreshDBServices = lastrefreshDBServices;
			this._userInfoAPIservices = userInfoAPIservices;
			this._userInfoDBservices = userInfoDBServices;

			// Cleared so that OrderConfirm is true only after a successful ConfirmOrderNewMethod
			// on this screen.
			ApiConstants.OrderConfirm = false;

			GetLoginDetails();

			DataFromDB();
		}
		#endregion

		#region Commands
		public ICommand HomeCommand
		{
			get
			{
				_HomeCommand = _HomeCommand ?? new MvxCommand(GoHome);
				return _HomeCommand;
			}
		}
		/// <summary>
		/// Empties the three shared medicine lists so that the next order starts with no selection.
		/// It also clears IsComparephar before going to MainViewModel.
		/// </summary>
		public void GoHome()
		{
			ApiConstants.ConfirmedMedicinesOtcList.Clear();
			ApiConstants.ConfirmedMedicinesList.Clear();
			ApiConstants.JASelectedMedicines.Clear();
			ApiConstants.IsComparephar = false;
			ShowViewModel<MainViewModel>();
		}

		public ICommand CloseCommand
		{
			get
			{
				_CloseCommand = _CloseCommand ?? new MvxCommand(Close);
				return _CloseCommand;
			}
		}
		/// <summary>
		/// Empties the same shared lists as GoHome but leaves IsComparephar as it is, then closes
		/// this view model.
		/// </summary>
		public void Close()
		{
			ApiConstants.ConfirmedMedicinesOtcList.Clear();
			ApiConstants.ConfirmedMedicinesList.Clear();
			ApiConstants.JASelectedMedicines.Clear();
			Close(this);
		}

		#endregion

		#region Properties

		#region Login Details
		/// <summary>
		/// Bound to the confirm action. ConfirmOrderNewMethod sets it to false on entry, and every
		/// failure path sets it back to true.
		/// </summary>
		public bool SaveEnable
		{
			get { return _SaveEnable; }
			set
			{
				_SaveEnable = value;
				RaisePropertyChanged(() => SaveEnable);
			}
		}

		/// <summary>
		/// True when the shared OTC list holds any item, checked or not.
		/// </summary>
		public bool OTCView
		{
			get { return _OTCView; }
			set
			{
				_OTCView = value;
				RaisePropertyChanged(() => OTCView);
			}
		}
		/// <summary>
		/// True when the shared prescribed-medicine list holds any item, checked or not.
		/// </summary>
		public bool MEDView
		{
			get { return _MEDView; }
			set
			{
				_MEDView = value;
				RaisePropertyChanged(() => MEDView);

			}
		}		

		public string EstimatedCost
		{
			get { return _EstimatedCost; }
			set
			{
				_EstimatedCost = value;
				RaisePropertyChanged(() => EstimatedCost);

			}
		}

		public string DeliveryTO
		{
			get { return _DeliveryTO; }
			set
			{
				_DeliveryTO = value;
				RaisePropertyChanged(() => DeliveryTO);

			}
		}

		/// <summary>
		/// Either recomputed from the checked items or copied from the pharmacy's TotalPrice,
		/// depending on the branch that DataFromDB takes.
		/// </summary>
		public string GrandTotal
		{
			get { return _GrandTotal; }
			set
			{
				_GrandTotal = value;
				RaisePropertyChanged(() => GrandTotal);

			}
		}		

		public string YouSaved
		{
			get { return _YouSaved; }
			set
			{
				_YouSaved = value;
				RaisePropertyChanged(() => YouSaved);
			}
		}		

		public string Discount
		{
			get { return _Discount; }
			set
			{
				_Discount = value;
				RaisePropertyChanged(() => Discount);

			}
		}

		public string AdditionalDiscount
		{
			get { return _AdditionalDiscount; }
			set
			{
				_AdditionalDiscount = value;
				RaisePropertyChanged(() => AdditionalDiscount);

			}
		}		

		public string PharmacyName
		{
			get { return _PharmacyName; }
			set
			{
				_PharmacyName = value;
				RaisePropertyChanged(() => PharmacyName);

			}
		}
		public string Location
		{
			get { return _Location; }
			set
			{
				_Location = value;
				RaisePropertyChanged(() => Location);

			}
		}
		public string PharmacyTimings
		{
			get { return _PharmacyTimings; }
			set
			{
				_PharmacyTimings = value;
				RaisePropertyChanged(() => PharmacyTimings);

			}
		}
		public string ImageUrl
		{
			get { return _ImageUrl; }
			set
			{
				_ImageUrl = value;
				RaisePropertyChanged(() => ImageUrl);

			}
		}
		public string DeliveryWithIn
		{
			get { return _DeliveryWithIn; }
			set
			{
				_DeliveryWithIn = value;
				RaisePropertyChanged(() => DeliveryWithIn);

			}
		}

		public string Remarks
		{
			get { return _Remarks; }
			set
			{
				_Remarks = value;
				RaisePropertyChanged(() => Remarks);
			}
		}

		public string SpecialInstructions
		{
			get { return _SpecialInstructions; }
			set
			{
				_SpecialInstructions = value;
				RaisePropertyChanged(() => SpecialInstructions);
			}
		}

		public string GSTAmount
		{
			get { return _GSTAmount; }
			set
			{
				_GSTAmount = value;
				RaisePropertyChanged(() => GSTAmount);
			}
		}

		public string GSTPercentage
		{
			get { return _GSTPercentage; }
			set
			{
				_GSTPercentage = value;
				RaisePropertyChanged(() => GSTPercentage);
			}
		}


		public string PromoDiscountPrice
		{
			get { return _PromoDiscountPrice; }
			set
			{
				_PromoDiscountPrice = value;
				RaisePropertyChanged(() => PromoDiscountPrice);
			}
		}

		public string DeliveryCharges
		{
			get { return _DeliveryCharges; }
			set
			{
				_DeliveryCharges = value;
				RaisePropertyChanged(() => DeliveryCharges);
			}
		}
		#endregion

		/// <summary>
		/// Turns on when the response has at least one promo row. No other shown code sets it back
		/// to false.
		/// </summary>
		public bool OffersLayout
		{
			get { return _OffersLayout; }
			set
			{
				_OffersLayout = value;
				RaisePropertyChanged(() => OffersLayout);
			}
		}


		public List<mymedicineprescription> PrescriptionDB
		{
			get { return _selectedPrescriptionfromDB; }
			set
			{
				_selectedPrescriptionfromDB = value;
				RaisePropertyChanged(() => PrescriptionDB);
			}
		}		

		public ICommand SelectedPrescription
		{
			get
			{
				_selectedPrescriptionlistitem = _selectedPrescriptionlistitem ?? new MvxCommand<mymedicineprescription>(MyprescriptionClick);
				return _selectedPrescriptionlistitem;
			}
		}
		/// <summary>
		/// Passes the chosen medicine id and the IsSelectPrescList flag through static
		/// ApiConstants, not as navigation parameters, then opens the prescription view.
		/// </summary>
		private void MyprescriptionClick(mymedicineprescription item)
		{
			ApiConstants.MyMedicineId = item.MyMedicineId;

			ApiConstants.IsSelectPrescList = true;

			ShowViewModel<ViewMyPrescriptionViewModel>();
		}

		public List<orderresponsepromoslist> OrderResponsePromosList
		{
			get { return _getOrderResponsePromoslist; }
			set
			{
				_getOrderResponsePromoslist = value;
				RaisePropertyChanged(() => OrderResponsePromosList);
			}
		}

		public List<orderrespondeddetails> OrderRespondedDetails
		{
			get { return _OrderRespondedDetails; }
			set
			{
				_OrderRespondedDetails = value;
				RaisePropertyChanged(() => OrderRespondedDetails);
			}
		}

		/// <summary>
		/// Starts false and is set to true only when prescription rows are found.
		/// </summary>
		public bool presView
		{
			get { return _presView; }
			set
			{
				_presView = value;
				RaisePropertyChanged(() => presView);
			}
		}

		/// <summary>
		/// True for any Remarks value other than the empty string, so a null Remarks also turns it
		/// on.
		/// </summary>
		public bool OrderDetailsRemarks
		{
			get { return _OrderDetailsRemarks; }
			set
			{
				_OrderDetailsRemarks = value;
				RaisePropertyChanged(() => OrderDetailsRemarks);
			}
		}


		/// <summary>
		/// Follows the same rule as OrderDetailsRemarks, applied to
		/// ApiConstants.ConfirmOrderRemarks.
		/// </summary>
		public bool SIview
		{
			get { return _SIview; }
			set
			{
				_SIview = value;
				RaisePropertyChanged(() => SIview);
			}
		}
		#endregion		

		#region GetAll DB Results		
		/// <summary>
		/// Reads synchronously, so LoginDetailsFromDB is ready before DataFromDB starts.
		/// </summary>
		public void GetLoginDetails()
		{
			LoginDetailsFromDB = _userInfoDBservices.GetUserLoginDetailsfromDB();
		}

		/// <summary>
		/// Runs the database reads one after another, each awaited, and sets the bound properties
		/// as it goes. The view sees the values fill in over time.
		/// </summary>
		public async void DataFromDB()
		{
			// These two lists are loaded here, but the visibility flags below depend only on the
			// shared ApiConstants lists.
			PrescribedMedicinesList = await _hsPharmacyDBServices.getDigitizedMedicinesFromDB(ApiConstants.OrderRespondID);

			OTCMedicinesList = await _hsPharmacyDBServices.getOTCMedicineResponseFromDB(ApiConstants.OrderRespondID);

			if (ApiConstants.ConfirmedMedicinesList.Count > 0)
			{
				MEDView = true;
			}
			else
			{
				MEDView = false;
			}

			if (ApiConstants.ConfirmedMedicinesOtcList.Count > 0)
			{
				OTCView = true;
			}
			else
			{
				OTCView = false;
			}

			OrderRespondedDetails = await _hsPharmacyDBServices.getOrderRespondedDetailsFromDB(ApiConstants.OrderRespondID);

			// Assumes that a response row exists. If getOrderRespondedDetailsFromDB returns an
			// empty list, this line throws and nothing after it runs.
			PrescriptionDB = await _UserDoctorDbServices.getMyPrescriptionBypresId(OrderRespondedDetails[0].MedicinePrescriptionID);

			if (PrescriptionDB.Count > 0)
			{
				presView = true;
			}

			OrderResponsePromosList = await _hsPharmacyDBServices.Getorderresponsepromoslistfromdb(ApiConstants.OrderRespondID);

			if (OrderResponsePromosList.Count > 0)
			{
				OffersLayout = true;
			}

			// Only checked items count toward cost and discount, and only they are sent with the
			// order. The sums add onto the fields, so they are right only for the single call made
			// from the constructor.
			if (ApiConstants.ConfirmedMedicinesList.Count > 0 || ApiConstants.ConfirmedMedicinesOtcList.Count > 0)
			{
				int listcount = ApiConstants.ConfirmedMedicinesList.Count;

				int OTClistcount = ApiConstants.ConfirmedMedicinesOtcList.Count;
				try
				{
					for (int j = 0; j < listcount; j++)
					{
						if (ApiConstants.ConfirmedMedicinesList[j].checkbox)
						{


							// For example, two checked items priced 100 and 50, with discounts 10
							// and 5, give PresCost 150 and Discountvalue 15.
							PresCost = PresCost + ApiConstants.ConfirmedMedicinesList[j].MedPrice;

							Discountvalue = Discountvalue + ApiConstants.ConfirmedMedicinesList[j].DiscountValue;

							// Each checked item is serialized into the shared JASelectedMedicines
							// array, which becomes ObjPharmacyMedicineOrder in the confirm
							// payload.
							ApiConstants.JASelectedMedicines.Add(JObject.FromObject(ApiConstants.ConfirmedMedicinesList[j]));
						}
					}

					for (int k = 0; k < OTClistcount; k++)
					{
						if (ApiConstants.ConfirmedMedicinesOtcList[k].checkbox)
						{
							OtcCost = OtcCost + ApiConstants.ConfirmedMedicinesOtcList[k].MedPrice;

							Discountvalue = Discountvalue + ApiConstants.ConfirmedMedicinesOtcList[k].DiscountValue;

							ApiConstants.JASelectedMedicines.Add(JObject.FromObject(ApiConstants.ConfirmedMedicinesOtcList[k]));
						}
					}					
				}
				catch (Exception e)
				{
					// An exception stops both loops and keeps the sums and array entries built up
					// to that point.
					e.ToString();
				}
			}

			PharmacyName = OrderRespondedDetails[0].PharmacyName;

			// Joins the locality and distance with a comma and the suffix "Kms", so a locality L
			// at 3 kilometres shows as "L,3Kms".
			Location = OrderRespondedDetails[0].Locality + "," + OrderRespondedDetails[0].Kilometers + "Kms";

			if (OrderRespondedDetails[0].Is24Hours == false)
			{
				PharmacyTimings = OrderRespondedDetails[0].FromTime + " - " + OrderRespondedDetails[0].ToTime;
			}
			else
			{
				PharmacyTimings = "24 Hours";
			}
			DeliveryWithIn = OrderRespondedDetails[0].DeliveryTill;

			Remarks = OrderRespondedDetails[0].Remarks;

			if (Remarks == "")
			{
				OrderDetailsRemarks = false;
			}
			else
			{
				OrderDetailsRemarks = true;
			}

			SpecialInstructions = ApiConstants.ConfirmOrderRemarks;

			if (SpecialInstructions == "")
			{
				SIview = false;
			}
			else
			{
				SIview = true;
			}

			ImageUrl = OrderRespondedDetails[0].PhotolocalPath;

			// Copies the pharmacy image data into static fields for use outside this view model.
			ApiConstants.PharmacyImage = OrderRespondedDetails[0].bytes;
			ApiConstants.PhotoFullimgname = OrderRespondedDetails[0].ImageName;
			ApiConstants.PhotoFullURLforPharmacy = OrderRespondedDetails[0].LargeImgBlobURL;

			DeliveryTO = OrderRespondedDetails[0].DeliveryAddress;

			// Removes "%" and spaces only to test whether a value is present. GSTPercentage keeps
			// the original text, so "18 %" is shown as it is and tested as "18".
			var GSTPerc = OrderRespondedDetails[0].GstPercentValue?.Replace("%", "").Trim(' ');

			if (GSTPerc != null && GSTPerc != "" && GSTPerc != "null")
			{
				GSTPercentage = OrderRespondedDetails[0].GstPercentValue;
			}
			else
			{
				// The fallback "0 %" still parses at the GSTValue line, which gives a rate of 0.
				GSTPercentage = "0 %";
			}

			if (OrderRespondedDetails[0].PromoDiscountPrice != null && OrderRespondedDetails[0].PromoDiscountPrice != "" && OrderRespondedDetails[0].PromoDiscountPrice != "null")
			{
				// These three labels show the stored strings. GSTAmount is overwritten by the
				// recomputation below when that branch runs.
				PromoDiscountPrice = "₹ " + OrderRespondedDetails[0].PromoDiscountPrice;
			}
			else
			{
				PromoDiscountPrice = "₹ " + "0";
			}

			if (OrderRespondedDetails[0].DeliveryCharges != null && OrderRespondedDetails[0].DeliveryCharges != "" && OrderRespondedDetails[0].DeliveryCharges != "null")
			{
				DeliveryCharges = "₹ " + OrderRespondedDetails[0].DeliveryCharges;
			}
			else
			{
				DeliveryCharges = "₹ " + "0";
			}

			if (OrderRespondedDetails[0].GSTAmount != null && OrderRespondedDetails[0].GSTAmount != "" && OrderRespondedDetails[0].GSTAmount != "null")
			{
				GSTAmount = "₹ " + OrderRespondedDetails[0].GSTAmount;
			}
			else
			{
				GSTAmount = "₹ " + "0";
			}		
			
			// Removes "%" and parses the rest, so "18 %" becomes 18. Text that is still not
			// numeric throws here, and the rest of DataFromDB does not run.
			var GSTValue = double.Parse(GSTPercentage.Replace("%", ""));

			// Recomputes from the checked items when quantities were edited. Otherwise it
			// recomputes only if the checked cost differs from the pharmacy's quoted Price. When
			// the two are equal, the pharmacy's stored figures are shown unchanged.
			if (ApiConstants.IsQuantityChanged == true)
			{
				Discount = "₹ " + Discountvalue.ToString();

				EstimatedCost = "₹ " + (PresCost + OtcCost).ToString();

				// The GST base is the checked cost less item discounts and the additional
				// discount. For example, 200 − (20 + 10) = 170.
				var sum = (PresCost + OtcCost) - (Discountvalue + OrderRespondedDetails[0].AdditionalDiscountValue);

				// GSTValue / 100 turns the percentage into a rate, so 18 becomes 0.18. With a base
				// of 170 this gives 30.6.
				var actualGST = sum * double.Parse((GSTValue/100).ToString());

				GSTAmount = "₹ " + (Math.Round(actualGST,2)).ToString();

				// This uses the PromoDiscountPrice and DeliveryCharges strings from the row, with
				// missing values counted as 0.
				var grandval = ((PresCost + OtcCost) - (Discountvalue + OrderRespondedDetails[0].AdditionalDiscountValue) + double.Parse(actualGST.ToString()) - AmountOrZero(OrderRespondedDetails[0].PromoDiscountPrice) + AmountOrZero(OrderRespondedDetails[0].DeliveryCharges)).ToString();

				// Continuing the example with a promo of 5 and delivery of 25: 170 + 30.6 − 5 + 25
				// = 220.6, rounded to two places.
				GrandTotal = "₹ " + Math.Round(double.Parse(grandval), 2).ToString();

				// The amount saved counts item discounts and the additional discount, but not the
				// promo discount. In the example it is 20 + 10 = 30.
				YouSaved = "₹ " + (Discountvalue + OrderRespondedDetails[0].AdditionalDiscountValue).ToString();
			}
			else if (OrderRespondedDetails[0].Price != (PresCost + OtcCost))
			{
				Discount = "₹ " + Discountvalue.ToString();

				EstimatedCost = "₹ " + (PresCost + OtcCost).ToString();

				var sum = (PresCost + OtcCost) - (Discountvalue + OrderRespondedDetails[0].AdditionalDiscountValue);

				var actualGST = sum * double.Parse((GSTValue / 100).ToString());

				GSTAmount = "₹ " + (Math.Round(actualGST, 2)).ToString();

				var grandval = ((PresCost + OtcCost) - (Discountvalue + OrderRespondedDetails[0].AdditionalDiscountValue) + double.Parse(actualGST.ToString()) - AmountOrZero(OrderRespondedDetails[0].PromoDiscountPrice) + AmountOrZero(OrderRespondedDetails[0].DeliveryCharges)).ToString();

				GrandTotal = "₹ " + Math.Round(double.Parse(grandval), 2).ToString();

				YouSaved = "₹ " + (Discountvalue + OrderRespondedDetails[0].AdditionalDiscountValue).ToString();
			}
			else
			{				
				// GSTAmount keeps the stored string set above, and ConfirmOrderNewMethod later
				// parses that string back into a number.
				EstimatedCost = "₹ " + OrderRespondedDetails[0].Price.ToString();				
				
				GrandTotal = "₹ " + OrderRespondedDetails[0].TotalPrice.ToString();	

				Discount = "₹ " + OrderRespondedDetails[0].DiscountValue.ToString();

				YouSaved = "₹ " + (OrderRespondedDetails[0].DiscountValue + OrderRespondedDetails[0].AdditionalDiscountValue).ToString();
			}

			// Set from the row whichever branch ran above.
			AdditionalDiscount = "₹ " + OrderRespondedDetails[0].AdditionalDiscountValue.ToString();
		}
		#endregion

		/// <summary>
		/// Builds one JSON object per promo for the confirm payload. ConfirmOrderNewMethod calls it
		/// first, so promos are not duplicated across repeated attempts.
		/// </summary>
		public void promoslist()
		{
			JAConfirmedPromos.Clear();

			JAConfirmedPromos = new JArray();

			try
			{
				// Count is read before the null test, so a null list throws there and is caught
				// below.
				if (OrderResponsePromosList.Count > 0 && OrderResponsePromosList != null)
				{
					int count = OrderResponsePromosList.Count;
					for (int i = 0; i < count; i++)
					{
						JOConfirmedPromoslist = new JObject();

						// Each entry sends OrderPromoOfferID 0 and an empty Category. CreatedBy is
						// the pharmacy id and UpdatedBy is the logged-in user id.
						JOConfirmedPromoslist.Add("PromoOfferID", OrderResponsePromosList[i].PharmacyOfferID);
						JOConfirmedPromoslist.Add("OrderPromoOfferID", 0);
						JOConfirmedPromoslist.Add("Category", "");
						JOConfirmedPromoslist.Add("CreatedBy", OrderResponsePromosList[i].PharmacyID);
						JOConfirmedPromoslist.Add("UpdatedBy", LoginDetailsFromDB[0].userid);

						JAConfirmedPromos.Add(JOConfirmedPromoslist);
					}
				}
			}
			catch (Exception e)
			{
				// An exception keeps whatever promo objects were added to the array before it.
				e.Message.ToString();
			}
		}

		/// <summary>
		/// Posts the response id with fixed language and refresh fields. It returns true only when
		/// the API gives back a non-null result whose IsSuccessful is true.
		/// </summary>
		public async Task<bool> UpdateConfirmedPharmacy()
		{
			bool result = false;

			string UpdateConfirmedPharmacyURL = ApiConstants.UpdateRejectResponsePharmacyURL;

			JObject confirmpharm = new JObject();

			confirmpharm["MedicineResponseID"] = ApiConstants.OrderRespondID;
			confirmpharm["LanguageType"] = "English";
			confirmpharm["RefreshDateTime"] = "2016-01-01";

			SuccessResult UpdateConfirmedPharmacyResult = new SuccessResult();

			UpdateConfirmedPharmacyResult = await _userInfoAPIservices.GetSuccessResultDetailsAsyncFromAPI(confirmpharm, UpdateConfirmedPharmacyURL);

			if (UpdateConfirmedPharmacyResult != null)
			{
				if (UpdateConfirmedPharmacyResult.IsSuccessful == true)
				{
					result = UpdateConfirmedPharmacyResult.IsSuccessful;
				}
			}
			return result;
		}


		/// <summary>
		/// Returns true only when the server accepts the order. Every path that returns false
		/// re-enables the confirm action, and only some of them show a toast.
		/// </summary>
		public async Task<bool> ConfirmOrderNewMethod()
		{
			bool result = false;

			// Disabling first keeps a second tap from sending a duplicate order while the post is
			// in flight.
			SaveEnable = false;

			promoslist();

			ItemsAvailable = "Partial/Revised";

			// Refuses to send when the checked cost minus all discounts is exactly zero, for
			// example when no item is checked and there is no additional discount.
			if ((PresCost + OtcCost) - (Discountvalue + OrderRespondedDetails[0].AdditionalDiscountValue) != 0)
			{
				try
				{
					// Blocks on the connectivity task. The same check is repeated just before the
					// post.
					if (Utils.CheckInternet().Result == true)
					{
						double DeductDiscount = 0;

						string GrandTotValue = "0";

						// Parses the displayed GSTAmount after removing "₹", so "₹ 30.6" becomes
						// 30.6. A value that will not parse jumps to the outer catch, which shows
						// no toast.
						double ActualGST = double.Parse(GSTAmount.Replace("₹", ""));

						// When quantities changed or cost differs from Price, the summed
						// per-item discounts are deducted; otherwise the pharmacy's quoted
						// DiscountValue is.
						if (ApiConstants.IsQuantityChanged == true || (PresCost + OtcCost) != OrderRespondedDetails[0].Price)
						{
							DeductDiscount = Discountvalue;

							// Uses the same formula as DataFromDB, so the value sent matches the
							// displayed GrandTotal when both use the same discount source.
							GrandTotValue = Math.Round(((PresCost + OtcCost) - (DeductDiscount + OrderRespondedDetails[0].AdditionalDiscountValue) + ActualGST - AmountOrZero(OrderRespondedDetails[0].PromoDiscountPrice) + AmountOrZero(OrderRespondedDetails[0].DeliveryCharges)), 2).ToString();
						}
						else
						{
							DeductDiscount = OrderRespondedDetails[0].DiscountValue;

							// The formula is the same, but the deduction is the pharmacy's quoted
							// DiscountValue and the base is still the checked cost.
							GrandTotValue = Math.Round(((PresCost + OtcCost) - (DeductDiscount + OrderRespondedDetails[0].AdditionalDiscountValue) + ActualGST - AmountOrZero(OrderRespondedDetails[0].PromoDiscountPrice) + AmountOrZero(OrderRespondedDetails[0].DeliveryCharges)), 2).ToString();
						}						
						
						string SaveConfirmPharmacyOrderdetailsrURL = ApiConstants.SaveConfirmPharmacyOrderdetailsURL;

						JObject saveconfirmpharmobj = new JObject();
						saveconfirmpharmobj["OrderID"] = 0;
						saveconfirmpharmobj["ResponseID"] = OrderRespondedDetails[0].MedicineResponseID;
						saveconfirmpharmobj["MedicineRequestID"] = OrderRespondedDetails[0].MedicineRequestID;
						saveconfirmpharmobj["MyMedicineID"] = OrderRespondedDetails[0].MedicinePrescriptionID;
						saveconfirmpharmobj["PharmacyId"] = OrderRespondedDetails[0].PharmacyID;
						saveconfirmpharmobj["UserID"] = OrderRespondedDetails[0].UserID;
						saveconfirmpharmobj["ItemsAvailable"] = ItemsAvailable;
						// TotalAmountOrdered is the checked cost as a string. TotalAmountSold is
						// the pharmacy's quoted Price.
						saveconfirmpharmobj["TotalAmountOrdered"] = (PresCost + OtcCost).ToString();
						saveconfirmpharmobj["TotalAmountSold"] = OrderRespondedDetails[0].Price;
						saveconfirmpharmobj["MedicinePrescriptionID"] = OrderRespondedDetails[0].MedicinePrescriptionID;
						saveconfirmpharmobj["ConfirmOrderRemarks"] = ApiConstants.ConfirmOrderRemarks;
						saveconfirmpharmobj["IsQuantityChanged"] = ApiConstants.IsQuantityChanged;
						saveconfirmpharmobj["DeliveryLatitude"] = "";
						saveconfirmpharmobj["DeliveryLongitude"] = "";
						saveconfirmpharmobj["GooglePlaceID"] = "";
						saveconfirmpharmobj["Discount"] = 0;
						// Sends the discount that was actually deducted, together with the rounded
						// grand total as UserConfirmedPrice.
						saveconfirmpharmobj["DiscountValue"] = DeductDiscount;
						saveconfirmpharmobj["UserConfirmedPrice"] = GrandTotValue;
						saveconfirmpharmobj["CreatedBy"] = LoginDetailsFromDB[0].userid;
						saveconfirmpharmobj["UpdatedBy"] = LoginDetailsFromDB[0].userid;
						// This array was filled by DataFromDB with the checked items only.
						saveconfirmpharmobj["ObjPharmacyMedicineOrder"] = ApiConstants.JASelectedMedicines;
						saveconfirmpharmobj["ObjOrderPromoOfferList"] = JAConfirmedPromos;
						saveconfirmpharmobj["Gstid"] = OrderRespondedDetails[0].Gstid;

						// Promo and delivery amounts go out as numbers, with missing values sent
						// as 0.
						saveconfirmpharmobj["DeliveryCharges"] = AmountOrZero(OrderRespondedDetails[0].DeliveryCharges);
						saveconfirmpharmobj["PromoDiscountPrice"] = AmountOrZero(OrderRespondedDetails[0].PromoDiscountPrice);
											   		 		  	  	   	   	  
						SuccessResult Obj = new SuccessResult();

						if (Utils.CheckInternet().Result == true)
						{
							Obj = await _userInfoAPIservices.GetSuccessResultDetailsAsyncFromAPI(saveconfirmpharmobj, SaveConfirmPharmacyOrderdetailsrURL);
							if (Obj != null)
							{
								if (Obj.IsSuccessful == true)
								{
									result = true;

									// Other screens can read this flag to learn that the order
									// went through.
									ApiConstants.OrderConfirm = true;

									try
									{
										// Each delete has its own try, so a failed delete does not
										// stop the others. The first two tables are keyed by
										// request id and the last three by response id.
										ApiConstants._gbconnection.Execute("Delete from respondedpharmacieslist where MedicineRequestID = ?;", OrderRespondedDetails[0].MedicineRequestID);
									}
									catch (Exception e)
									{
										e.Message.ToString();
										e.ToString();
									}

									try
									{
										ApiConstants._gbconnection.Execute("Delete from orderrespondeddetails where MedicineRequestID = ?;", OrderRespondedDetails[0].MedicineRequestID);
									}
									catch (Exception e)
									{
										e.Message.ToString();
										e.ToString();
									}


									try
									{
										ApiConstants._gbconnection.Execute("Delete from orderresponsepromoslist where MedicineResponseID = ?;", OrderRespondedDetails[0].MedicineResponseID);
									}
									catch (Exception e)
									{
										e.Message.ToString();
										e.ToString();
									}


									try
									{
										ApiConstants._gbconnection.Execute("Delete from digitizedmedicinesfromresponse where MedicineResponseID = ?;", OrderRespondedDetails[0].MedicineResponseID);
									}
									catch (Exception e)
									{
										e.Message.ToString();
										e.ToString();
									}


									try
									{
										ApiConstants._gbconnection.Execute("Delete from OTCmedicinesfromresponse where MedicineResponseID = ?;", OrderRespondedDetails[0].MedicineResponseID);
									}
									catch (Exception e)
									{
										e.Message.ToString();
										e.ToString();
									}

									try
									{
										// The push messages below are sent only when the user's
										// personal details are found.
										UserPersonalDetailsFromDB = UserInfoDBServices.SelectUserPersonalDetails_n(LoginDetailsFromDB[0].userid);

										PharmaciesListDB = await _hsPharmacyDBServices.getrespondedpharmacieslistfromdb(OrderRespondedDetails[0].MedicineRequestID);

										if (UserPersonalDetailsFromDB.Count > 0)
										{
											var username = UserPersonalDetailsFromDB[0].firstname + " " + UserPersonalDetailsFromDB[0].lastname;													

											JArray to_tag = new JArray();
											// The confirmed pharmacy is addressed by the tag "U-"
											// followed by its PharmacyID.
											to_tag.Add("U-" + OrderRespondedDetails[0].PharmacyID);

											JObject JOMessageText = new JObject();

											var SendOrdConNotification = ApiConstants.SendOrdConNotification;

											JOMessageText.Add("messagetype", "OrderCon");
											// Carries the new order id that the save call returned
											// in Obj.NewID.
											JOMessageText.Add("Orderid", Obj.NewID);
											JOMessageText.Add("Userid", OrderRespondedDetails[0].UserID);
											JOMessageText.Add("UserName", username);
											JOMessageText.Add("MedRequestID", OrderRespondedDetails[0].MedicineRequestID);
											JOMessageText.Add("PrescID", OrderRespondedDetails[0].MedicinePrescriptionID);
											JOMessageText.Add("PharmaID", OrderRespondedDetails[0].PharmacyID);
											JOMessageText.Add("RoleID", LoginDetailsFromDB[0].roleid);
											JOMessageText.Add("to_tag", to_tag);

											await MedicineDeliveryApiServices.SendOrdConNotification(JOMessageText, SendOrdConNotification);

											// Removes the confirmed pharmacy from the list so that
											// it does not also receive the rejection message.
											PharmaciesListDB.RemoveAll(x => x.PharmacyID == OrderRespondedDetails[0].PharmacyID);

											if (PharmaciesListDB.Count > 0)
											{
												foreach (var item in PharmaciesListDB)
												{
													JArray to_tag1 = new JArray();
													// The other pharmacies are tagged by each row's
													// UserID, not by PharmacyID.
													to_tag1.Add("U-" + item.UserID);

													JObject JOMessageText1 = new JObject();

													var SendOrdByUserNotification = ApiConstants.SendOrdByUserNotification;

													JOMessageText1.Add("messagetype", "OrdAutRejUser");

													JOMessageText1.Add("RoleID", LoginDetailsFromDB[0].roleid);
													JOMessageText1.Add("Userid", OrderRespondedDetails[0].UserID);
													JOMessageText1.Add("UserName", username);
													JOMessageText1.Add("MedRequestID", OrderRespondedDetails[0].MedicineRequestID);
													JOMessageText1.Add("PharmaID", item.PharmacyID);													
													
													JOMessageText1.Add("to_tag", to_tag1);

													await MedicineDeliveryApiServices.SendOrdConNotification(JOMessageText1, SendOrdByUserNotification);
												}
											}
										}
									}
									catch (Exception e)
									{
										// A failed lookup or push is swallowed, and the
										// confirmation still counts as successful.
										e.Message.ToString();
									}

									// The shared selection is cleared only after success, so a
									// failed attempt keeps the user's selection for a retry.
									ApiConstants.ConfirmedMedicinesOtcList.Clear();
									ApiConstants.ConfirmedMedicinesList.Clear();
									ApiConstants.JASelectedMedicines.Clear();
									ToastMessage("Order Confirmed Succesfully...");
								}
								else
								{
									result = false;
									SaveEnable = true;
									ApiConstants.OrderConfirm = false;

									// Shows the server's error text when it sends one, and a
									// generic message otherwise.
									if (Obj.ErrorMessage != null && Obj.ErrorMessage != "")
									{
										ToastMessage(Obj.ErrorMessage.ToString());
									}
									else
									{
										ToastMessage("Order Confirmation Failed, Please Try Again...");
									}
								}
							}
							else
							{
								result = false;
								SaveEnable = true;
								ApiConstants.OrderConfirm = false;

								if (Obj != null)
								{
									if (Obj.ErrorMessage != null && Obj.ErrorMessage != "")
									{
										ToastMessage(Obj.ErrorMessage.ToString());
									}
									else
									{
										ToastMessage("Order Confirmation Failed, Please Try Again...");
									}
								}
								else
								{
									ToastMessage("Order Confirmation Failed, Please Try Again...");
								}
							}
						}
						else
						{
							result = false;
							SaveEnable = true;
							ToastMessage("Please Check Internet...");
						}
					}
					else
					{
						result = false;
						SaveEnable = true;
						ToastMessage("Please Check Internet...");
					}
				}
				catch (Exception ex)
				{
					// An exception anywhere in the attempt re-enables the action but shows no
					// message.
					result = false;
					SaveEnable = true;
					ex.Message.ToString();
				}
			}
			else
			{
				result = false;
				SaveEnable = true;
				ToastMessage("Please select atlest one medicine");
			}

			return result;
		}	

		public void ToastMessage(string error)
		{
			// Resolves the IErrorReporter from the MvvmCross container on each call.
			Mvx.Resolve<IErrorReporter>().ReportError(error);
		}

		/// <summary>
		/// Returns 0 when the amount text is null, empty or "null".
		/// </summary>
		private double AmountOrZero(string value)
		{
			// Any other text goes straight to double.Parse, so non-numeric text throws a
			// FormatException for the caller to handle.
			return (value != null && value != "" && value != "null") ? double.Parse(value) : 0;
		}
	}
}
