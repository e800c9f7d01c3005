// Stands in for the app's backend web API: the Pharmacy/ endpoints of ordering medicines (jobs 38-43).
// The empanelled pharmacies, with their places, offers and the named places a search can start from,
// come from Data/pharmacies.json. A user's request goes to the pharmacies chosen; each pharmacy answers
// it with a quote (a /standin/ call, as the pharmacy's own app would), the user compares the quotes and
// confirms one as an order of the medicines ticked or rejects it, and the pharmacy moves the order on
// towards delivery (another /standin/ call).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi
{
    public partial class Store
    {
        public Table<Pharmacy> Pharmacies { get; } = new Table<Pharmacy>();
        public Table<MedicineRequest> MedicineRequests { get; } = new Table<MedicineRequest>();
        public Table<PharmacyQuote> PharmacyQuotes { get; } = new Table<PharmacyQuote>();
        public Table<MedicineOrder> MedicineOrders { get; } = new Table<MedicineOrder>();
        public Table<Favourite> Favourites { get; } = new Table<Favourite>();

        /// <summary>Named places a search can start from: GooglePlaceID, Locality, Latitude, Longitude.</summary>
        public JsonArray Places { get; private set; } = new JsonArray();

        public void LoadPharmacies(string path)
        {
            var data = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            Places = data["places"].AsArray();
            foreach (var pharmacy in data["pharmacies"].Deserialize<List<Pharmacy>>())
            {
                Pharmacies.Add(pharmacy);
                for (int i = 0; i < pharmacy.Offers.Count; i++)
                    pharmacy.Offers[i].PharmacyOfferID = pharmacy.Id * 100 + i + 1;
            }
        }

        /// <summary>Where a place id lies: a named place, a pharmacy's place or a user's place with coordinates.</summary>
        public (double, double)? PlaceLocation(string placeId)
        {
            var place = Places.FirstOrDefault(p => (string)p["GooglePlaceID"] == placeId);
            if (place != null) return ((double)place["Latitude"], (double)place["Longitude"]);
            var pharmacy = Pharmacies.Find(p => p.GooglePlaceID == placeId);
            if (pharmacy != null) return (pharmacy.Latitude, pharmacy.Longitude);
            var user = Users.Find(u => placeId != "" && u.PlaceID == placeId && double.TryParse(u.Lattitude, out _) && double.TryParse(u.Longitude, out _));
            return user == null ? null : (double.Parse(user.Lattitude), double.Parse(user.Longitude));
        }

        /// <summary>The great-circle distance in km between a place and a pharmacy, to one decimal; 0 for an unknown place.</summary>
        public double Kilometres((double lat, double lon)? from, Pharmacy to)
        {
            if (from == null) return 0;
            double rad = Math.PI / 180, dLat = (to.Latitude - from.Value.lat) * rad, dLon = (to.Longitude - from.Value.lon) * rad;
            double h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(from.Value.lat * rad) * Math.Cos(to.Latitude * rad) * Math.Pow(Math.Sin(dLon / 2), 2);
            return Math.Round(2 * 6371 * Math.Asin(Math.Sqrt(h)), 1);
        }

        /// <summary>
        /// Where a request stands: its order's state once one is confirmed, else "Order Responded" once a pharmacy
        /// quoted, else "Order Requested".
        /// </summary>
        public string RequestStatus(MedicineRequest request)
        {
            var order = MedicineOrders.Find(o => o.RequestId == request.Id);
            if (order != null) return order.Status;
            return PharmacyQuotes.Find(q => q.RequestId == request.Id && q.Status == "Order Responded") != null ? "Order Responded" : "Order Requested";
        }
    }

    /// <summary>An empanelled pharmacy, as Data/pharmacies.json describes it.</summary>
    public class Pharmacy : Row
    {
        public string PharmacyName { get; set; } = "";
        public string ContactName { get; set; } = "";
        public string EMail { get; set; } = "";
        public string Phone { get; set; } = "";
        public int CountryID { get; set; }
        public string CountryCode { get; set; } = "";
        public string Description { get; set; } = "";
        public string License { get; set; } = "";
        public string SubscriptionTypeName { get; set; } = "";
        public int TypeOfSubscriptionID { get; set; }
        public string Address { get; set; } = "";
        public string Locality { get; set; } = "";
        public string Location { get; set; } = "";
        public string GooglePlaceID { get; set; } = "";
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool Is24Hours { get; set; }
        public string FromTime { get; set; } = "";
        public string ToTime { get; set; } = "";
        public string MedicineDiscount { get; set; } = "";
        public string NonMedicineDiscount { get; set; } = "";
        public List<PharmacyOffer> Offers { get; set; } = new List<PharmacyOffer>();
    }

    public class PharmacyOffer
    {
        public int PharmacyOfferID { get; set; }
        public string PromoOfferName { get; set; } = "";
        public string Description { get; set; } = "";
        public string StartDate { get; set; } = "";
        public string EndDate { get; set; } = "";
    }

    /// <summary>A user's request for the medicines of a prescription (and over-the-counter ones), as posted.</summary>
    public class MedicineRequest : Row
    {
        public int UserId { get; set; }
        public int PrescriptionId { get; set; }
        public string GooglePlaceID { get; set; } = "";
        public string DeliveryAddress { get; set; } = "";
        public string SpecialInstructions { get; set; } = "";
        public JsonArray Medicines { get; set; } = new JsonArray();
        public JsonArray Otc { get; set; } = new JsonArray();
        public string OrderedDateTime { get; set; } = DateTime.UtcNow.ToString("dd/MM/yyyy HH:mm:ss");
    }

    /// <summary>
    /// One pharmacy asked for a request (a request detail): "Order Requested" until the pharmacy quotes
    /// ("Order Responded"), then "Order Confirmed" or "Order Rejected" by the user. Its Id is the
    /// MedicineRequestDetailsID and, once quoted, the MedicineResponseID.
    /// </summary>
    public class PharmacyQuote : Row
    {
        public int RequestId { get; set; }
        public int PharmacyId { get; set; }
        public string Status { get; set; } = "Order Requested";
        public List<QuoteLine> Lines { get; set; } = new List<QuoteLine>();
        public double Price { get; set; }
        public double DiscountValue { get; set; }
        public double DeliveryCharges { get; set; }
        public string DeliveryTill { get; set; } = "";
        public string Remarks { get; set; } = "";

        public double TotalPrice => Price - DiscountValue + DeliveryCharges;

        public string ItemsAvailable => Lines.All(l => l.PricePerUOM > 0) ? "All" : "Partial";
    }

    /// <summary>A quoted medicine: a requested one (Otc false) or an over-the-counter one.</summary>
    public class QuoteLine
    {
        public int MedicineID { get; set; }
        public string MedicineName { get; set; } = "";
        public bool Otc { get; set; }
        public int Quantity { get; set; }
        public double PricePerUOM { get; set; }
        public double MedPrice => Quantity * PricePerUOM;
    }

    /// <summary>A quote the user confirmed, for the quote's medicines posted with it; its Status is the one the pharmacy last gave it.</summary>
    public class MedicineOrder : Row
    {
        public int QuoteId { get; set; }
        public int RequestId { get; set; }
        public int PharmacyId { get; set; }
        public int UserId { get; set; }
        public string Status { get; set; } = "Order Confirmed";
        public string TotalAmountOrdered { get; set; } = "";
        public string UserConfirmedPrice { get; set; } = "";
        public string ConfirmOrderRemarks { get; set; } = "";
        public string ConfirmOrderDateTime { get; set; } = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
        public string InitiateDeliveryDateTime { get; set; } = "";
        public string ReceivedDateTime { get; set; } = "";
        public string DeliveryPersonName { get; set; } = "";
        public string DeliveryPersonPhone { get; set; } = "";
        public List<QuoteLine> Lines { get; set; } = new List<QuoteLine>();
        public double DiscountValue { get; set; }
        public double DeliveryCharges { get; set; }

        public double Price => Lines.Sum(l => l.MedPrice);

        public double TotalPrice => Price - DiscountValue + DeliveryCharges;
    }

    /// <summary>A favourite delivery address of a user.</summary>
    public class Favourite : Row
    {
        public int UserId { get; set; }
        public int AddressTypeID { get; set; }
        public string GooglePlaceID { get; set; } = "";
        public string Address { get; set; } = "";
        public string OtherAddress { get; set; } = "";
        public string AddressName { get; set; } = "";
    }
}

namespace CynoRexApi.Endpoints
{
    public static class PharmacyEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            store.LoadPharmacies(Path.Combine(AppContext.BaseDirectory, "Data", "pharmacies.json"));

            // The pharmacies within Kilometers (0: any distance) of the place searched from, nearest first; a
            // pharmacy the user has an open request with for the prescription says so.
            api.MapPost("Pharmacy/SearchEmpanelledPharmacy", (JsonObject body) =>
            {
                var from = store.PlaceLocation(body.Text("GooglePlaceID"));
                if (from == null) return Json.List("ObjPharmacyDetailsList", Array.Empty<object>(), "Location not found");
                int kilometers = body.Int("Kilometers");
                var requested = store.MedicineRequests.Where(r => r.UserId == body.Int("UserID") && r.PrescriptionId == body.Int("MedPrescriptionID"))
                    .SelectMany(r => store.PharmacyQuotes.Where(q => q.RequestId == r.Id && (q.Status == "Order Requested" || q.Status == "Order Responded")))
                    .Select(q => q.PharmacyId).ToHashSet();
                return Json.List("ObjPharmacyDetailsList", store.Pharmacies.Where(p => true)
                    .Select(p => (pharmacy: p, km: store.Kilometres(from, p)))
                    .Where(p => kilometers == 0 || p.km <= kilometers).OrderBy(p => p.km)
                    .Select(p => PharmacyRow(p.pharmacy, p.km, kilometers, requested.Contains(p.pharmacy.Id))).ToList());
            });

            api.MapPost("Pharmacy/GetEmpanelledPharmacy", (JsonObject body) =>
            {
                int id = body.Int("PharmacyID");
                return Json.List("ObjPharmacyDetailsList", store.Pharmacies.Where(p => id == 0 || p.Id == id).Select(p => PharmacyRow(p, 0, 0, false)).ToList());
            });

            foreach (var path in new[] { "Pharmacy/GetPharmacyPromoOffers", "Pharmacy/GetPharmacyPromoOffersForPharmacy" })
                api.MapPost(path, (JsonObject body) =>
                {
                    var pharmacy = store.Pharmacies.Find(p => p.Id == body.Int("PharmacyID"));
                    return Json.List("ObjPharmacyOffersList", (pharmacy?.Offers ?? new List<PharmacyOffer>()).Select(o => Offer(pharmacy, o)).ToList());
                });

            // A request to one pharmacy (a new request, or the pharmacy added to the request MedicineRequestID).
            api.MapPost("Pharmacy/SaveMedicineRequest", (JsonObject body) => SaveRequest(store, body, new[] { body.Int("PharmacyID") }));

            // A request to every pharmacy of ObjMultiPharmaciesList.
            api.MapPost("Pharmacy/SaveMedicineRequest_Multipule", (JsonObject body) =>
            {
                var ids = (body["ObjMultiPharmaciesList"] as JsonArray ?? new JsonArray()).Select(p => p.AsObject().Int("PharmacyID"));
                return SaveRequest(store, body, ids);
            });

            api.MapPost("Pharmacy/GetMedicineRequestHistory", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("UserID"));
                return Json.List("ObjMedicineRequestList", store.MedicineRequests.Where(r => r.UserId == user?.Id).Select(r =>
                {
                    var quotes = store.PharmacyQuotes.Where(q => q.RequestId == r.Id);
                    var order = store.MedicineOrders.Find(o => o.RequestId == r.Id);
                    var prescription = store.Prescriptions.Find(x => x.Id == r.PrescriptionId) ?? new Prescription();
                    return new
                    {
                        MedicineRequestID = r.Id, MedicinePrescriptionID = r.PrescriptionId, UserID = r.UserId, PharmacyID = order?.PharmacyId ?? 0,
                        Status = store.RequestStatus(r), IsOTC = r.Otc.Count > 0, IsDigitalizedPrescription = r.Medicines.Count > 0, user.FirstName, user.LastName,
                        ContactNumber = user.Phone, user.Locality, Kilometers = 0, CreatedBy = r.UserId, UpdatedBy = r.UserId, r.OrderedDateTime, r.RefreshDateTime,
                        BlobImageName = "", LanguageType = "English", Latitude = 0, Longitude = 0, RegisteredNo = 1, OTC = "", Location = user.Location, Distance = "",
                        LastUpdateDateTime = r.RefreshDateTime, PhotoPath = "", prescription.DoctorId, DoctorFirstName = prescription.DoctorName, DoctorLastName = "",
                        prescription.HospitalName, prescription.ProblemDetails, r.GooglePlaceID, r.DeliveryAddress, r.SpecialInstructions, GoogleLocation = "", user.CountryID, CountryCode = "",
                        RequestName = "Request " + r.Id, NoofPharmacies = quotes.Count.ToString(), MedicineResponseID = order?.QuoteId ?? 0,
                    };
                }).ToList());
            });

            // The requests of the user that a pharmacy quoted.
            api.MapPost("Pharmacy/GetPrescriptionsForPharmacyQuotes", (JsonObject body) =>
            {
                return Json.List("ObjPresForPharmacyQuotesList", store.MedicineRequests.Where(r => r.UserId == body.Int("UserId")
                    && store.PharmacyQuotes.Find(q => q.RequestId == r.Id && q.Lines.Count > 0) != null).Select(r =>
                {
                    var prescription = store.Prescriptions.Find(x => x.Id == r.PrescriptionId) ?? new Prescription();
                    return new
                    {
                        MedicineRequestID = r.Id, MedicinePrescriptionID = r.PrescriptionId, UserID = r.UserId, DoctorID = prescription.DoctorId, prescription.DoctorName,
                        prescription.HospitalName, PrescriptionStartDate = prescription.DateOfPrescription, prescription.ProblemDetails, OrderStatus = store.RequestStatus(r),
                        IsDigitalizedPrescription = r.Medicines.Count > 0, LanguageType = "English", r.RefreshDateTime,
                    };
                }).ToList());
            });

            // Every pharmacy asked for the request: those that quoted with their total, the others awaited.
            api.MapPost("Pharmacy/GetRespondedAndRequestedPharmacyList", (JsonObject body) =>
            {
                var request = store.MedicineRequests.Find(r => r.Id == body.Int("MedicineRequestID"));
                return Json.List("ObjRespondedAndRequestedPharmacyList", store.PharmacyQuotes.Where(q => q.RequestId == request?.Id).Select(q =>
                {
                    var p = store.Pharmacies.Find(x => x.Id == q.PharmacyId);
                    bool quoted = q.Lines.Count > 0;
                    return new
                    {
                        MedicineResponseID = quoted ? q.Id : 0, MedicineRequestID = request.Id, MedicinePrescriptionID = request.PrescriptionId, PharmacyID = p.Id,
                        UserID = request.UserId, p.PharmacyName, p.Locality, p.Is24Hours, p.FromTime, p.Phone, p.ToTime,
                        Kilometers = store.Kilometres(store.PlaceLocation(request.GooglePlaceID), p), IsPharmacyResponded = quoted, TotalPrice = q.TotalPrice,
                        q.DeliveryTill, q.Status, LanguageType = "English", q.RefreshDateTime, ImageName = "", LargeImgBlobURL = "", p.CountryID, p.CountryCode,
                        MedicineRequestDetailID = q.Id.ToString(),
                    };
                }).ToList());
            });

            // A pharmacy's quote: the quote, its medicines and the pharmacy's offers.
            api.MapPost("Pharmacy/GetDetailsOfPrescriptionByRespondedPharmacy", (JsonObject body) =>
            {
                var quote = store.PharmacyQuotes.Find(q => q.Id == body.Int("MedicineResponseID") && q.Lines.Count > 0);
                if (quote == null) return Json.List("ObjDetailsofPrescriptionList", Array.Empty<object>(), "Response not found");
                var request = store.MedicineRequests.Find(r => r.Id == quote.RequestId);
                var p = store.Pharmacies.Find(x => x.Id == quote.PharmacyId);
                Func<bool, object> lines = otc => quote.Lines.Where(l => l.Otc == otc).Select((l, i) => new Dictionary<string, object>
                {
                    [otc ? "MedicineResponseOTCID" : "MedicineResponseDigitisedID"] = quote.Id * 1000 + (otc ? 500 : 0) + i + 1, ["MedicineResponseID"] = quote.Id,
                    ["MedicinePrescriptionID"] = request.PrescriptionId, ["MedicineID"] = l.MedicineID, ["MedicineOTCID"] = l.MedicineID, ["MedicineName"] = l.MedicineName,
                    ["AlternateAvaliablity"] = false, ["AlternateAvailablityQuantity"] = false, ["IsMedicineAvailable"] = l.PricePerUOM > 0, ["IsQuantityAvailable"] = l.PricePerUOM > 0,
                    ["ItemSelectedByUser"] = true, ["Remarks"] = "", ["AlternateMedicineName"] = "", ["AlternateQuantity"] = 0, ["AlternateQuantityUOMID"] = 0,
                    ["AlternateQuantityUOMName"] = "", ["Quantity"] = l.Quantity, ["QuantityUOMID"] = 0, ["QuantityUOMName"] = "", ["RemainingMedQuantity"] = 0,
                    ["PricePerUOM"] = l.PricePerUOM, ["Discount"] = 0, ["DiscountValue"] = 0, ["MedPrice"] = l.MedPrice, ["CreatedBy"] = p.Id, ["UpdatedBy"] = p.Id,
                }).ToList();
                return new Dictionary<string, object>
                {
                    ["IsSuccessful"] = true, ["SuccessMessage"] = "Success", ["ErrorMessage"] = "",
                    ["ObjDetailsofPrescriptionList"] = new[] { new
                    {
                        MedicineResponseID = quote.Id, MedicineRequestID = request.Id, MedicinePrescriptionID = request.PrescriptionId, PharmacyID = p.Id, UserID = request.UserId,
                        quote.ItemsAvailable, IsQuantityChanged = false, p.PharmacyName, p.ContactName, p.Locality,
                        p.Address, Kilometers = store.Kilometres(store.PlaceLocation(request.GooglePlaceID), p), p.Is24Hours, p.FromTime, p.Phone, p.ToTime, p.Description,
                        quote.Price, MedicineDiscount = 0, NonMedicineDiscount = 0, quote.DiscountValue, AdditionalDiscount = 0, quote.TotalPrice, quote.Status,
                        DeliveryBy = "", quote.DeliveryTill, request.GooglePlaceID, request.DeliveryAddress, request.SpecialInstructions, p.Location, LanguageType = "English",
                        quote.RefreshDateTime, ImageName = "", LargeImgBlobURL = "", GoogleLocation = "", AdditionalDiscountValue = 0, quote.Remarks, Discount = 0,
                        AlternateAvailablityQuantity = 0, p.CountryID, p.CountryCode, Gstid = 0, GstPercentValue = "0 %", GSTAmount = 0, quote.DeliveryCharges, PromoDiscountPrice = 0,
                    } },
                    ["ObjDigitizedMedicineResponseList"] = lines(false),
                    ["ObjOTCMedicineResponseList"] = lines(true),
                    ["ObjMedicineResponsePromoOffersList"] = QuoteOffers(store, quote).ToList(),
                };
            });

            // The quotes still open for the request side by side, with their pharmacies' offers.
            api.MapPost("Pharmacy/GetComparePharmacyResponsePrescriptions", (JsonObject body) =>
            {
                var quotes = store.PharmacyQuotes.Where(q => q.RequestId == body.Int("MedicineRequestID") && q.Status == "Order Responded");
                return new Dictionary<string, object>
                {
                    ["IsSuccessful"] = true, ["SuccessMessage"] = "Success", ["ErrorMessage"] = "",
                    ["ObjCompareResponsePharmacyDetailsList"] = quotes.Select(q => new
                    {
                        MedicineResponseID = q.Id, MedicineRequestID = q.RequestId, PharmacyID = q.PharmacyId, store.Pharmacies.Find(p => p.Id == q.PharmacyId).PharmacyName,
                        Availability = q.ItemsAvailable, Rating = 0, q.TotalPrice, Discount = "", q.DiscountValue, q.DeliveryTill, PromoOffersCount = QuoteOffers(store, q).Count(),
                        LanguageType = "English", q.RefreshDateTime, AdditionalDiscount = 0, AdditionalDiscountValue = 0, q.Remarks,
                    }).ToList(),
                    ["ObjCompareResponsePharmacyOffersList"] = quotes.SelectMany(q => QuoteOffers(store, q)).ToList(),
                };
            });

            // The pharmacies of the request that have not quoted yet, with the request as it was sent.
            api.MapPost("Pharmacy/GetAwaitedPrescriptionDetailsByRequestID", (JsonObject body) =>
            {
                var request = store.MedicineRequests.Find(r => r.Id == body.Int("MedicineRequestID"));
                return Json.List("ObjAwaitedMedRequestList", store.PharmacyQuotes.Where(q => q.RequestId == request?.Id && q.Status == "Order Requested").Select(q =>
                {
                    var p = store.Pharmacies.Find(x => x.Id == q.PharmacyId);
                    return new
                    {
                        MedicineRequestID = request.Id, MedicinePrescriptionID = request.PrescriptionId, UserID = request.UserId, PharmacyID = p.Id, q.Status,
                        IsOTC = request.Otc.Count > 0, IsDigitalizedPrescription = request.Medicines.Count > 0, request.OrderedDateTime, p.PharmacyName, p.ContactName,
                        p.Description, p.Phone, p.Address, p.Locality, Kilometers = store.Kilometres(store.PlaceLocation(request.GooglePlaceID), p), p.Is24Hours,
                        p.FromTime, p.ToTime, MedicineDiscount = 0, NonMedicineDiscount = 0, Price = 0, AdditionalDiscount = 0, DiscountValue = 0, TotalPrice = 0,
                        DeliveryBy = "", DeliveryTill = "", CreatedBy = request.UserId, UpdatedBy = request.UserId, ImageName = "", LargeImgBlobURL = "",
                        ObjMedicineOTCList = request.Otc, ObjMedicinesOrderedRequestList = request.Medicines, q.RefreshDateTime, LanguageType = "English",
                        request.GooglePlaceID, GoogleLocation = "", request.SpecialInstructions, request.DeliveryAddress, p.CountryID, p.CountryCode,
                    };
                }).ToList());
            });

            // The user turns a pharmacy's quote down.
            api.MapPost("Pharmacy/UpdateRejectResponsePharmacy", (JsonObject body) =>
            {
                var quote = store.PharmacyQuotes.Find(q => q.Id == body.Int("MedicineResponseID") && q.Lines.Count > 0);
                if (quote == null) return Json.Fail("Response not found");
                if (quote.Status != "Order Responded") return Json.Fail("This response is already " + quote.Status.Replace("Order ", "").ToLower());
                quote.Status = "Order Rejected";
                quote.Touch();
                return Json.Ok("Order has been Rejected", quote.Id);
            });

            // The user confirms a quote for the medicines posted (ObjPharmacyMedicineOrder), at their quoted prices: it becomes the
            // request's order, and the other pharmacies' quotes lapse.
            api.MapPost("Pharmacy/SaveOrderConfirmationByUser", (JsonObject body) =>
            {
                var quote = store.PharmacyQuotes.Find(q => q.Id == body.Int("ResponseID") && q.Lines.Count > 0);
                if (quote == null || quote.RequestId != body.Int("MedicineRequestID")) return Json.Fail("Response not found");
                var request = store.MedicineRequests.Find(r => r.Id == quote.RequestId);
                if (request.UserId != body.Int("UserID")) return Json.Fail("Response not found");
                if (store.MedicineOrders.Find(o => o.RequestId == request.Id) != null) return Json.Fail("An order is already confirmed for this request");
                if (quote.Status != "Order Responded") return Json.Fail("This response is already " + quote.Status.Replace("Order ", "").ToLower());
                foreach (var other in store.PharmacyQuotes.Where(q => q.RequestId == request.Id && q.Id != quote.Id && q.Status != "Order Rejected"))
                {
                    other.Status = "Order Rejected";
                    other.Touch();
                }
                quote.Status = "Order Confirmed";
                quote.Touch();
                var ticked = (body["ObjPharmacyMedicineOrder"] as JsonArray ?? new JsonArray()).Select(m => m.AsObject()).ToList();
                var order = store.MedicineOrders.Add(new MedicineOrder
                {
                    QuoteId = quote.Id, RequestId = request.Id, PharmacyId = quote.PharmacyId, UserId = request.UserId, TotalAmountOrdered = body.Text("TotalAmountOrdered"),
                    UserConfirmedPrice = body.Text("UserConfirmedPrice"), ConfirmOrderRemarks = body.Text("ConfirmOrderRemarks"),
                    Lines = quote.Lines.Where(l => ticked.Any(m => m.Int("MedicineID") == l.MedicineID && m.Text("MedicineName") == l.MedicineName)).ToList(),
                    DiscountValue = double.TryParse(body.Text("DiscountValue"), out double discount) ? discount : 0, DeliveryCharges = quote.DeliveryCharges,
                });
                return Json.Ok("Order Confirmed", order.Id);
            });

            // The pharmacies asked for the request (its details) and its confirmed order.
            api.MapPost("Pharmacy/GetMedicineOrderHistoryDetails", (JsonObject body) =>
            {
                var request = store.MedicineRequests.Find(r => r.Id == body.Int("MedicineRequestID"));
                return new Dictionary<string, object>
                {
                    ["IsSuccessful"] = true, ["SuccessMessage"] = "Success", ["ErrorMessage"] = "", ["MedicineRequestID"] = request?.Id ?? 0, ["LanguageType"] = "English",
                    ["Refreshdatetime"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"),
                    ["ObjMedicineRequestDetailsList"] = store.PharmacyQuotes.Where(q => q.RequestId == request?.Id).Select(q =>
                    {
                        var p = store.Pharmacies.Find(x => x.Id == q.PharmacyId);
                        return new
                        {
                            MedicineRequestDetailsID = q.Id, MedicineRequestID = request.Id, PharmacyID = p.Id, CreatedBy = request.UserId, UpdatedBy = request.UserId, Flag = 1,
                            CreatedDateTime = q.RefreshDateTime, LastUpdateDateTime = q.RefreshDateTime, q.Status, OTC = request.Otc.Count, IsDigitalizedPrescription = request.Medicines.Count > 0,
                            IsPharmacyResponded = q.Lines.Count > 0, TotalPrice = q.TotalPrice.ToString(), q.DeliveryTill, GooglePlaceId = request.GooglePlaceID, p.Latitude, p.Longitude,
                            request.DeliveryAddress, request.SpecialInstructions, p.Locality, GoogleLocation = "", MedicineResponseId = q.Lines.Count > 0 ? q.Id : 0, q.RefreshDateTime,
                            p.PharmacyName, p.Is24Hours, p.FromTime, p.Phone, p.ToTime, Kilometers = store.Kilometres(store.PlaceLocation(request.GooglePlaceID), p).ToString(),
                            ImageName = "", LargeImgBlobURL = "", p.CountryID, p.CountryCode,
                        };
                    }).ToList(),
                    ["ObjPharmacyOrdersList"] = store.MedicineOrders.Where(o => o.RequestId == request?.Id).Select(o => OrderRow(store, o)).ToList(),
                };
            });

            // The user's orders, each in the state its pharmacy last gave it, with their medicines and delivery persons.
            api.MapPost("Pharmacy/GetDeliveryMedicinesList", (JsonObject body) =>
            {
                var orders = store.MedicineOrders.Where(o => o.UserId == body.Int("UserID"));
                return new Dictionary<string, object>
                {
                    ["IsSuccessful"] = true, ["SuccessMessage"] = "Success", ["ErrorMessage"] = "",
                    ["ObjPharmaDeliveryOrderResponseList"] = orders.Select(o => DeliveryRow(store, o)).ToList(),
                    ["ObjPharmaDeliveryMedOrderList"] = orders.SelectMany(o => o.Lines.Select((l, i) => new
                    {
                        MedicinePrescriptionID = store.MedicineRequests.Find(r => r.Id == o.RequestId).PrescriptionId, MedicineResponseID = o.QuoteId, l.MedicineID,
                        OrderMedicineID = o.Id * 1000 + i + 1, OrderID = o.Id, l.MedicineName, RemainingQuantity = 0, Type = l.Otc ? "OTC" : "Digitized", l.Quantity,
                        QuantityUOMID = 0, QuantityUOMName = "", AlternateMedicineName = "", AlternateQuantity = 0, AlternateQuantityUOMID = 0, AlternateQuantityUOMName = "",
                        AlternateAvailability = false, AlternateAvailabilityQuantity = false, IsMedicineAvailable = l.PricePerUOM > 0, IsQuantityAvailable = l.PricePerUOM > 0,
                        l.PricePerUOM, Discount = 0, DiscountValue = 0, TotalMedPrice = l.MedPrice, Remarks = "", CreatedBy = o.PharmacyId, UpdatedBy = o.PharmacyId,
                        o.RefreshDateTime, IsDeleted = false,
                    })).ToList(),
                    ["ObjDelPersonList"] = orders.Where(o => o.DeliveryPersonName != "").Select(o => new
                    {
                        DeliveryPersonID = o.Id, TitleId = 0, TitleName = "", o.DeliveryPersonName, PharmacyID = o.PharmacyId, PhoneNumber = o.DeliveryPersonPhone,
                        Address = "", AddressProofType = "", AddressProffNumber = "", GooglePlaceID = "", Latitude = 0, Longitude = 0, CreatedBy = o.PharmacyId,
                        UpdatedBy = o.PharmacyId, LanguageType = "English", RefreshDatetime = o.RefreshDateTime, PharmacyDeliveryId = o.Id, ImageName = "",
                        ThumbNailBytes = "", CountryCode = "+91", CountryID = 1,
                    }).ToList(),
                    ["ObjOrderPromoOfferList"] = Array.Empty<object>(), ["ObjPharmacyInvoiceList"] = Array.Empty<object>(),
                    ["ObjCapturePrescriptionsList"] = Array.Empty<object>(), ["ObjUndeliveredDetailsList"] = Array.Empty<object>(),
                };
            });

            // A favourite address: FavouritesID 0 adds one, another id changes that one.
            api.MapPost("Pharmacy/SaveFavourites", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("UserID"));
                if (user == null) return Json.Fail("User not found");
                if (body.Int("AddressTypeID") == 0) return Json.Fail("Please select address type");
                var favourite = body.Int("FavouritesID") == 0 ? store.Favourites.Add(new Favourite { UserId = user.Id })
                    : store.Favourites.Find(f => f.Id == body.Int("FavouritesID") && f.UserId == user.Id);
                if (favourite == null) return Json.Fail("Favourite not found");
                favourite.AddressTypeID = body.Int("AddressTypeID");
                favourite.GooglePlaceID = body.Text("GooglePlaceID");
                favourite.Address = body.Text("Address");
                favourite.OtherAddress = body.Text("OtherAddress");
                favourite.AddressName = body.Text("AddressName");
                favourite.Touch();
                return Json.Ok("Added Successfully", favourite.Id);
            });

            api.MapPost("Pharmacy/GetFavourites", (JsonObject body) =>
            {
                return Json.List("ObjFavouritesList", store.Favourites.Where(f => f.UserId == body.Int("UserID")).Select(f => new
                {
                    FavouritesID = f.Id, UserID = f.UserId, f.AddressTypeID, AddressTypeName = store.MasterName("objAddressTypeList", "AddressTypeID", f.AddressTypeID, "AddressTypeName"),
                    f.GooglePlaceID, f.OtherAddress, f.Address, f.AddressName, RefreshDatetime = f.RefreshDateTime,
                }).ToList());
            });

            // Answers the PharmacyModel envelope, which is what the client parses.
            api.MapPost("Pharmacy/DeleteFavorites", (JsonObject body) =>
            {
                bool deleted = store.Favourites.Remove(f => f.Id == body.Int("FavouritesID")) > 0;
                return Json.List("ObjPharmacyDetailsList", Array.Empty<object>(), deleted ? "" : "Favourite not found");
            });

            // The attachments of one prescription (job 33), for its owner or whoever it was forwarded to.
            api.MapPost("Pharmacy/GetPrescriptionAttachments", (JsonObject body) =>
            {
                var prescription = store.Prescriptions.Find(p => p.Id == body.Int("PrescriptionID") && !p.IsDeleted);
                return Store.Lists(MyMedicinePrescriptionEndpoints.PrescriptionLists, ("ObjMyPrescAttachmentsList", store.Photos.Where(a => a.PrescriptionId == prescription?.Id).Select(a => new
                {
                    PrescriptionAttachmentID = a.Id, PrescriptionID = a.PrescriptionId, a.UserId, CreatedBy = a.UserId, UpdatedBy = a.UserId, LanguageType = "English",
                    a.RefreshDateTime, Flag = true, PrescriptionImagename = a.FileName, PrescriptionThumbNailBytes = store.Thumbnail(a), PreIsDeleted = false,
                }).ToList()));
            });
        }

        /// <summary>A user's request to pharmacies: MedicineRequestID names a request of the same prescription to add them to.</summary>
        static object SaveRequest(Store store, JsonObject body, IEnumerable<int> pharmacyIds)
        {
            var user = store.Users.Find(u => u.Id == body.Int("UserID"));
            if (user == null) return Json.Fail("User not found");
            var pharmacies = pharmacyIds.Distinct().Select(id => store.Pharmacies.Find(p => p.Id == id)).ToList();
            if (pharmacies.Count == 0 || pharmacies.Contains(null)) return Json.Fail("Please select pharmacy");
            int prescription = body.Int("MedicinePrescriptionID");
            var otc = body["ObjMedicineOTCList"] as JsonArray ?? new JsonArray();
            if (prescription == 0 && otc.Count == 0) return Json.Fail("Please add at least one medicine");
            var request = store.MedicineRequests.Find(r => r.Id == body.Int("MedicineRequestID") && r.UserId == user.Id && r.PrescriptionId == prescription)
                ?? store.MedicineRequests.Add(new MedicineRequest
                {
                    UserId = user.Id, PrescriptionId = prescription, GooglePlaceID = body.Text("GooglePlaceID"), DeliveryAddress = body.Text("DeliveryAddress"),
                    SpecialInstructions = body.Text("SpecialInstructions"), Otc = (JsonArray)otc.DeepClone(),
                    Medicines = (JsonArray)(body["ObjMedicinesOrderedRequestList"] as JsonArray ?? new JsonArray()).DeepClone(),
                });
            foreach (var pharmacy in pharmacies.Where(p => store.PharmacyQuotes.Find(q => q.RequestId == request.Id && q.PharmacyId == p.Id) == null))
                store.PharmacyQuotes.Add(new PharmacyQuote { RequestId = request.Id, PharmacyId = pharmacy.Id });
            request.Touch();
            return Json.Ok("Request Sent", request.Id);
        }

        /// <summary>An ObjPharmacyDetailsList row; the thumbnail is empty, since a pharmacy has no photo here.</summary>
        static object PharmacyRow(Pharmacy p, double km, int searchKm, bool requested)
        {
            return new
            {
                PharmacyID = p.Id, p.PharmacyName, p.ContactName, p.EMail, p.Phone, p.Description, ImageName = "", ThumbNailBytes = Array.Empty<byte>(), p.License,
                p.Address, Discounts = "", p.TypeOfSubscriptionID, p.SubscriptionTypeName, p.Latitude, p.Longitude, p.Locality, p.Location, p.GooglePlaceID,
                SearchPriority = "", FranchiseID = 0, FranchiseName = "", Kilometers = km, LargeImgBlobURL = "", SearchByKilometers = searchKm.ToString(),
                SearchByKilometersID = "", p.Is24Hours, p.FromTime, p.ToTime, KilometerswithKm = km + " Km", p.RefreshDateTime, IsUserPharmacyRequested = requested,
                p.MedicineDiscount, p.NonMedicineDiscount, PharmacyDistanceID = km, LocationName = p.Locality, Range = "", LanguageType = "English",
                p.CountryID, p.CountryCode,
            };
        }

        /// <summary>The offers of the quote's pharmacy, as a response to the request carries them.</summary>
        static IEnumerable<object> QuoteOffers(Store store, PharmacyQuote quote)
        {
            var p = store.Pharmacies.Find(x => x.Id == quote.PharmacyId);
            return p.Offers.Select((o, i) => new
            {
                MedicineResponcePromoOffersID = quote.Id * 100 + i + 1, MedicineResponseID = quote.Id, PharmacyID = p.Id, o.PharmacyOfferID, o.Description,
                o.StartDate, o.EndDate, ImageName = "", LargeImgBlobURL = "", ThumbnailBytes = "", ByteStream = "", o.PromoOfferName,
            });
        }

        static object Offer(Pharmacy p, PharmacyOffer o)
        {
            return new
            {
                o.PharmacyOfferID, PharmacyID = p.Id, o.Description, o.StartDate, o.EndDate, ImageName = "", LargeImgBlobURL = "", p.RefreshDateTime,
                o.PromoOfferName, IsPublic = true, Status = "Active",
            };
        }

        /// <summary>An ObjPharmacyOrdersList row: the order with its user, its request and its pharmacy's quote.</summary>
        static object OrderRow(Store store, MedicineOrder o)
        {
            var user = store.Users.Find(u => u.Id == o.UserId);
            var request = store.MedicineRequests.Find(r => r.Id == o.RequestId);
            var quote = store.PharmacyQuotes.Find(q => q.Id == o.QuoteId);
            var p = store.Pharmacies.Find(x => x.Id == o.PharmacyId);
            return new
            {
                OrderID = o.Id, UserID = o.UserId, UserName = user.FirstName + " " + user.LastName, PhotoPath = "", user.Locality, Latitude = 0, Longitude = 0,
                ContactNumber = user.Phone, Kilometers = store.Kilometres(store.PlaceLocation(request.GooglePlaceID), p).ToString(), PostalCode = "",
                UserGooglePlaceID = request.GooglePlaceID, request.DeliveryAddress, Discount = 0, o.DiscountValue, AdditionalDiscount = 0, AdditionalDiscountValue = 0,
                ResponseID = quote.Id, PharmacyId = p.Id, MedicineRequestID = request.Id, MedicinePrescriptionID = request.PrescriptionId, ItemsAvailable = "All",
                IsQuantityChanged = false, o.Status, MedicineItemsOrderStatus = "", o.TotalAmountOrdered, TotalAmountSold = o.Price.ToString(), o.UserConfirmedPrice,
                o.InitiateDeliveryDateTime, InitiateDeliveryRemarks = "", o.ConfirmOrderDateTime, o.ConfirmOrderRemarks, DeliveryLatitude = 0, DeliveryLongitude = 0,
                request.GooglePlaceID, o.ReceivedDateTime, CreatedBy = o.UserId, UpdatedBy = o.UserId, LanguageType = "English", MyMedicineID = request.PrescriptionId,
                IsPendingFeedback = o.Status == "Order Delivered" ? 1 : 0, PharmacyOrderTotal = o.Price.ToString(), GrandTotalPrice = o.TotalPrice.ToString(),
                o.RefreshDateTime, p.PharmacyName, p.Is24Hours, p.FromTime, p.ToTime, p.Phone, ImageName = "", LargeImgBlobURL = "", p.CountryID, p.CountryCode,
                PharmacyRejectReason = "", Gstid = 0, GSTAmount = 0, o.DeliveryCharges, PromoDiscountPrice = 0,
            };
        }

        /// <summary>An ObjPharmaDeliveryOrderResponseList row.</summary>
        static object DeliveryRow(Store store, MedicineOrder o)
        {
            var request = store.MedicineRequests.Find(r => r.Id == o.RequestId);
            var quote = store.PharmacyQuotes.Find(q => q.Id == o.QuoteId);
            var p = store.Pharmacies.Find(x => x.Id == o.PharmacyId);
            return new
            {
                OrderID = o.Id, ResponseID = quote.Id, MedicinePrescriptionID = request.PrescriptionId, PharmacyId = p.Id, p.PharmacyName, UserID = o.UserId, o.Status,
                PharmacyOrderTotal = o.Price, AdditionalDiscount = 0, GrandTotalPrice = o.TotalPrice, DeliveryPersonID = o.DeliveryPersonName == "" ? 0 : o.Id,
                o.DeliveryPersonName, DeliveryPersonPhNum = o.DeliveryPersonPhone, TotalAmountOrdered = o.Price, TotalAmountSold = o.Price,
                o.InitiateDeliveryDateTime, InitiateDeliveryRemarks = "", o.ConfirmOrderDateTime, o.ConfirmOrderRemarks, DeliveryLatitude = 0, DeliveryLongitude = 0,
                request.GooglePlaceID, o.ReceivedDateTime, o.RefreshDateTime, LanguageType = "English", DeliveryTimeID = 0, DeliveryTime = quote.DeliveryTill,
                DeliveryTo = request.DeliveryAddress, p.ContactName, p.Locality, p.Address, MedicineDiscount = 0, NonMedicineDiscount = 0, p.Is24Hours, p.FromTime,
                p.Phone, p.Description, ImageName = "", ThumbNailBytes = "", LastUpdatedDateTime = o.RefreshDateTime,
                Distance = store.Kilometres(store.PlaceLocation(request.GooglePlaceID), p).ToString(), UserLatitude = "0", UserLongitude = "0", UserLocation = "",
                UserGooglePlaceID = 0, Discount = 0, o.DiscountValue, AdditionalDiscountValue = 0, UndeliveredReasonID = 0, UndeliveredReason = "",
                p.CountryID, p.CountryCode, quote.DeliveryTill, DeliveryPersonRemarks = "", IsQuantityChanged = false, o.UserConfirmedPrice, Gstid = 0,
                GSTAmount = 0, o.DeliveryCharges, PromoDiscountPrice = 0, GstPercentValue = "0 %",
            };
        }
    }
}
