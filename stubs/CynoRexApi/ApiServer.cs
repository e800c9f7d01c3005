// Stands in for the app's backend web API: builds the server that Program.cs runs and that a test
// starts in-process. Every endpoint is a POST with a JSON object body under /api/<Prefix>/<Action>;
// each path prefix maps its endpoints in its own file under Endpoints/.
using System;
using System.IO;
using CynoRexApi.Endpoints;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CynoRexApi
{
    public static class ApiServer
    {
        /// <summary>Builds the server; args take --urls like any ASP.NET Core host (port 0 takes a free port, then in app.Urls).</summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            // The client reads property names as written (JObject.GetValue is case-sensitive).
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var store = new Store(Path.Combine(AppContext.BaseDirectory, "Data", "masters.json"));
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            var api = app.MapGroup("/api");
            UserEndpoints.Map(api, store);
            MasterEndpoints.Map(api, store);
            ConnectionsEndpoints.Map(api, store);
            NotificationsApiEndpoints.Map(api, store);
            TodayEndpoints.Map(api, store);
            MyMedicinePrescriptionEndpoints.Map(api, store);
            MyDoctorsEndpoints.Map(api, store);
            HospitalEndpoints.Map(api, store);
            PharmacyEndpoints.Map(api, store);
            StandInEndpoints.Map(app.MapGroup("/standin"), store);
            MasterEndpoints.MapBlobs(app, store);
            MyReportsEndpoints.Map(api, store);
            DoctorsEndpoints.Map(api, store);
            PrescriptionEndpoints.Map(api, store);
            return app;
        }
    }
}
