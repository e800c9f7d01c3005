// Stands in for the app's backend web API (ApiConstants.BaseURL). Start it alone with
// dotnet run --project stubs/CynoRexApi -- --urls http://127.0.0.1:5080
CynoRexApi.ApiServer.Build(args).Run();
