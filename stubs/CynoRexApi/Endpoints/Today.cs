// Stands in for the app's backend web API: the Today/ reads of the health-today dashboard (job 22),
// the user's own self-report threads and opinion threads changed since the posted time. Nothing here
// creates a thread yet, so both lists stay empty until a thread exists.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi
{
    public partial class Store
    {
        public Table<TodayThread> TodayThreads { get; } = new Table<TodayThread>();
    }

    /// <summary>A thread a user started: a self-report ("today") thread, or an opinion (report now) one.</summary>
    public class TodayThread : Row
    {
        public int UserId { get; set; }
        public string Title { get; set; } = "";
        public bool ReportNow { get; set; }
        public bool Active { get; set; } = true;
    }
}

namespace CynoRexApi.Endpoints
{
    public static class TodayEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            api.MapPost("Today/GetTodayThreadList", (JsonObject body) => new
            {
                IsSuccessful = true, ErrorMessage = "",
                objTodayThreadDetailsList = Threads(store, body, false, true).Select(t => new
                {
                    ThreadID = t.Id, t.UserId, t.Title, RefershDateTime = t.RefreshDateTime, CreatedBy = t.UserId, Owner = "Yes",
                }),
                objPostList = Array.Empty<object>(), ObjThreadUpdateList = Array.Empty<object>(), ObjThreadDeleteList = Array.Empty<object>(),
            });

            api.MapPost("Today/GetTodayReportNowMyThreads", (JsonObject body) => new
            {
                IsSuccessful = true, SuccessMessage = "Success", ErrorMessage = "",
                objReportNowThreadDetailsList = Threads(store, body, true, body.Int("ActiveStatus") == 1).Select(t => new
                {
                    ThreadID = t.Id, t.UserId, t.Title, RefershDateTime = t.RefreshDateTime, CreatedBy = t.UserId,
                }),
                objReportNowPostList = Array.Empty<object>(), objReportNowThreadDelete = Array.Empty<object>(),
                objLastThreadNumberList = Array.Empty<object>(), objThreadUpdateList = Array.Empty<object>(), objThreadDeleteList = Array.Empty<object>(),
            });
        }

        static TodayThread[] Threads(Store store, JsonObject body, bool reportNow, bool active)
        {
            int user = body.Int("UserId");
            string since = body.Text("RefershDateTime");
            return store.TodayThreads.Where(t => t.UserId == user && t.ReportNow == reportNow && t.Active == active
                && string.CompareOrdinal(t.RefreshDateTime, since) >= 0).OrderByDescending(t => t.Id).ToArray();
        }
    }
}
