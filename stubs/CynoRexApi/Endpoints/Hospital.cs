// Stands in for the app's backend web API: the Hospital/ endpoints: the hospitals registered doctors
// are associated with, from Data/doctors.json (job 13).
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace CynoRexApi.Endpoints
{
    public static class HospitalEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            api.MapPost("Hospital/GetHospitalNamesList", () => Json.List("objHospitalNamesList", store.Hospitals.DeepClone()));
        }
    }
}
