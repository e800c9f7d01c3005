// Stands in for the app's backend web API: calls of the stand-in's own, for tests and tries only;
// the app never calls them.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class StandInEndpoints
    {
        public static void Map(RouteGroupBuilder standin, Store store)
        {
            // What the stand-in's SMS to a number carries: the verification code and the current PIN.
            standin.MapPost("Sms", (JsonObject body) =>
            {
                string phone = body.Text("MobileNumber");
                var user = store.Users.Find(u => u.Phone == phone);
                if (user == null) return Json.Fail("Mobile number is not registered");
                return new { IsSuccessful = true, UserID = user.Id, MobileNumber = user.Phone, user.VerificationCode, user.Pin };
            });

            // Every other SMS the stand-in sent to a number (invitations, reminders, emergency messages), oldest first.
            standin.MapPost("Messages", (JsonObject body) => Json.List("objSmsList", store.SmsSent.Where(s => s.MobileNumber == body.Text("MobileNumber"))));

            // A thread started by the user with the number Owner (Kind "Today" or "ReportNow"), shared
            // with the numbers in Members (masked for them when Masked is true) and assigned to the
            // doctor with the number Doctor; Text is its first post.
            standin.MapPost("Thread", (JsonObject body) =>
            {
                var owner = store.Users.Find(u => u.Phone == body.Text("Owner"));
                var doctor = store.Users.Find(u => u.Phone == body.Text("Doctor") && u.UserTypeId == 2);
                var members = (body["Members"]?.AsArray().Select(n => (string)n) ?? Enumerable.Empty<string>()).Select(phone => store.Users.Find(u => u.Phone == phone)).ToList();
                if (owner == null || members.Contains(null)) return Json.Fail("Not a registered mobile number");
                if (body.Text("Doctor") != "" && doctor == null) return Json.Fail("Not a registered doctor");
                string now = TodayEndpoints.Now();
                var thread = store.Discussions.Add(new Discussion { ReportNow = body.Text("Kind") == "ReportNow", Title = body.Text("Title"), CreatedBy = owner.Id,
                    CreatedDate = now, LastUpdated = now, AssignToDoctor = doctor?.Id ?? 0 });
                store.DiscussionMembers.Add(new DiscussionMember { ThreadID = thread.Id, UserID = owner.Id });
                foreach (var member in members.Append(doctor).Where(u => u != null && u != owner).Distinct())
                    store.DiscussionMembers.Add(new DiscussionMember { ThreadID = thread.Id, UserID = member.Id, Masked = body.Text("Masked") == "true" });
                store.DiscussionPosts.Add(new DiscussionPost { ThreadID = thread.Id, UserID = owner.Id, Text = body.Text("Text"), CreatedDate = now, RefreshDateTime = store.Stamp() });
                return Json.Ok("Thread started", thread.Id);
            });

            // A post by the member with the number Phone: its Text, its Photos, Audios and Videos ([{FileName, Bytes}],
            // the bytes in base64, kept as blobs), and the member's own Reports and Prescriptions (ids) it forwards.
            standin.MapPost("Post", (JsonObject body) =>
            {
                var thread = TodayEndpoints.Live(store, body.Int("ThreadID"));
                var user = store.Users.Find(u => u.Phone == body.Text("Phone"));
                if (thread == null || user == null || store.DiscussionMembers.Find(m => m.ThreadID == thread.Id && m.UserID == user.Id && !m.Left) == null)
                    return Json.Fail("Not a member of this discussion");
                thread.LastUpdated = TodayEndpoints.Now();
                var post = store.DiscussionPosts.Add(new DiscussionPost { ThreadID = thread.Id, UserID = user.Id, Text = body.Text("Text"), CreatedDate = thread.LastUpdated, RefreshDateTime = store.Stamp() });
                foreach (var kind in new[] { "Photos", "Audios", "Videos" })
                    foreach (var file in body[kind]?.AsArray() ?? new JsonArray())
                    {
                        store.Blobs.Add(new Blob { FileName = file.AsObject().Text("FileName"), Bytes = Convert.FromBase64String(file.AsObject().Text("Bytes")) });
                        store.PostPhotos.Add(new PostPhoto { PostID = post.Id, ThreadID = thread.Id, FileName = file.AsObject().Text("FileName"), Kind = kind });
                    }
                post.ReportIds.AddRange((body["Reports"]?.AsArray() ?? new JsonArray()).Select(n => (int)n).Where(id => store.Reports.Find(r => r.Id == id && r.UserId == user.Id && !r.IsDeleted) != null));
                post.PrescriptionIds.AddRange((body["Prescriptions"]?.AsArray() ?? new JsonArray()).Select(n => (int)n)
                    .Where(id => store.Prescriptions.Find(p => p.Id == id && p.UserId == user.Id && !p.IsDeleted) != null));
                return Json.Ok("Posted", post.Id);
            });

            // A registered doctor answers a user who added them: ConnectionStatusID 1 approves (the app has no call for it).
            standin.MapPost("DoctorConnection", (JsonObject body) =>
            {
                var added = store.MyDoctors.Find(m => !m.IsDeleted && m.UserId == body.Int("UserId") && m.DoctorId == body.Int("DoctorID"));
                if (added == null) return Json.Fail("The user has not added this doctor");
                added.ConnectionStatusID = body.Int("ConnectionStatusID");
                added.Touch();
                return Json.Ok("Updated Data Successfully", added.Id);
            });

            // A pharmacy quotes for a request it was sent: Medicines gives {Quantity, PricePerUOM} for each requested medicine
            // in order (a price of 0: not available), Otc the same for the over-the-counter ones; the total takes off
            // DiscountValue and adds DeliveryCharges.
            standin.MapPost("PharmacyQuote", (JsonObject body) =>
            {
                var quote = store.PharmacyQuotes.Find(q => q.RequestId == body.Int("MedicineRequestID") && q.PharmacyId == body.Int("PharmacyID"));
                if (quote == null) return Json.Fail("The pharmacy was not asked for this request");
                if (quote.Status != "Order Requested" && quote.Status != "Order Responded") return Json.Fail("The request is " + quote.Status);
                var request = store.MedicineRequests.Find(r => r.Id == quote.RequestId);
                quote.Lines = request.Medicines.Select((m, i) => (m.AsObject(), false, i)).Concat(request.Otc.Select((m, i) => (m.AsObject(), true, i))).Select(m =>
                {
                    var priced = (body[m.Item2 ? "Otc" : "Medicines"] as JsonArray)?.ElementAtOrDefault(m.i)?.AsObject() ?? new JsonObject();
                    return new QuoteLine
                    {
                        MedicineID = m.Item1.Int(m.Item2 ? "MedicineOTCID" : "MedicineID"), MedicineName = m.Item1.Text(m.Item2 ? "MedicineOTCName" : "MedicineName"), Otc = m.Item2,
                        Quantity = priced.Int("Quantity") > 0 ? priced.Int("Quantity") : m.Item1.Int("Quantity"), PricePerUOM = double.TryParse(priced.Text("PricePerUOM"), out double price) ? price : 0,
                    };
                }).ToList();
                if (quote.Lines.Count == 0) return Json.Fail("The request has no medicines to quote for");
                quote.Price = quote.Lines.Sum(l => l.MedPrice);
                quote.DiscountValue = double.TryParse(body.Text("DiscountValue"), out double discount) ? discount : 0;
                quote.DeliveryCharges = double.TryParse(body.Text("DeliveryCharges"), out double charges) ? charges : 0;
                quote.DeliveryTill = body.Text("DeliveryTill");
                quote.Remarks = body.Text("Remarks");
                quote.Status = "Order Responded";
                quote.Touch();
                return Json.Ok("Quoted", quote.Id);
            });

            // A pharmacy moves a confirmed order on: "Delivery Initiated" (with its DeliveryPersonName and PhoneNumber),
            // "Out For Delivery", "Order Delivered" or "Order UnDelivered".
            standin.MapPost("PharmacyOrderStatus", (JsonObject body) =>
            {
                var order = store.MedicineOrders.Find(o => o.Id == body.Int("OrderID"));
                if (order == null) return Json.Fail("Order not found");
                string status = body.Text("Status");
                if (!new[] { "Delivery Initiated", "Out For Delivery", "Order Delivered", "Order UnDelivered" }.Contains(status)) return Json.Fail("Unknown status " + status);
                order.Status = status;
                string now = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                if (status == "Delivery Initiated")
                {
                    order.InitiateDeliveryDateTime = now;
                    order.DeliveryPersonName = body.Text("DeliveryPersonName");
                    order.DeliveryPersonPhone = body.Text("PhoneNumber");
                }
                if (status == "Order Delivered") order.ReceivedDateTime = now;
                order.Touch();
                return Json.Ok("Order " + status, order.Id);
            });

            // A doctor (registered, or one of the user's own) writes a finding about the user: its ProblemDetails, FAIDescription
            // (the investigations asked for), DiagnosisDescription and FAIDate (today when not given), naming the user's own
            // Reports, Prescriptions (MyMedicineId) and Medicines (MyRxRegularId or MyRxSosId), by their ids.
            standin.MapPost("Finding", (JsonObject body) =>
            {
                var user = store.Users.Find(u => u.Id == body.Int("UserId"));
                var doctor = store.Doctors.Find(d => d.Id == body.Int("DoctorID") && !d.IsDeleted && (d.IsHS || d.OwnerUserId == user?.Id));
                if (user == null || doctor == null) return Json.Fail("Not a doctor of this user");
                int[] Ids(string name) => (body[name]?.AsArray() ?? new JsonArray()).Select(n => (int)n).ToArray();
                var items = Ids("Reports").Select(id => ("Report", store.Reports.Find(r => r.Id == id && r.UserId == user.Id && !r.IsDeleted)?.Id))
                    .Concat(Ids("Prescriptions").Select(id => ("Prescription", store.Prescriptions.Find(p => p.Id == id && p.UserId == user.Id && !p.IsDeleted)?.Id)))
                    .Concat(Ids("Medicines").Select(id => ("Medicine", store.Medicines.Find(m => m.Id == id && m.UserId == user.Id)?.Id))).ToList();
                if (items.Any(i => i.Item2 == null)) return Json.Fail("Not the user's own report, prescription or medicine");
                var finding = store.Findings.Add(new Finding { UserId = user.Id, DoctorId = doctor.Id, ProblemDetails = body.Text("ProblemDetails"), FAIDescription = body.Text("FAIDescription"),
                    DiagnosisDescription = body.Text("DiagnosisDescription"), FAIDate = Store.ParseDate(body.Text("FAIDate")) ?? DateTime.Today });
                foreach (var (kind, id) in items) store.FindingItems.Add(new FindingItem { FindingId = finding.Id, Kind = kind, ItemId = id.Value });
                return Json.Ok("Finding saved", finding.Id);
            });

            // The doctor closes a finding (FAIStatusID 4) or opens it again (1).
            standin.MapPost("FindingStatus", (JsonObject body) =>
            {
                var finding = store.Findings.Find(f => f.Id == body.Int("FAIID"));
                if (finding == null) return Json.Fail("Finding not found");
                if (body.Int("FAIStatusID") != MedicineStatus.Active && body.Int("FAIStatusID") != MedicineStatus.Archived) return Json.Fail("Unknown status");
                finding.StatusId = body.Int("FAIStatusID");
                finding.Touch();
                return Json.Ok("Finding " + MedicineStatus.Name(finding.StatusId), finding.Id);
            });

            // The doctor deletes a finding.
            standin.MapPost("FindingDelete", (JsonObject body) =>
            {
                var finding = store.Findings.Find(f => f.Id == body.Int("FAIID"));
                if (finding == null) return Json.Fail("Finding not found");
                finding.IsDeleted = true;
                return Json.Ok("Finding deleted", finding.Id);
            });
        }
    }
}
