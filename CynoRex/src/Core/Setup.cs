/*
 * Registers the pharmacy database service and the name/value web API service with the MvvmCross
 * container, so that Initialize must run before anything that asks for those interfaces is
 * resolved.
 */
using MvvmCross.Core.ViewModels;
using CynoRex.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using PCLStorage;
using CynoRex.ViewModels;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.WebApi.WebApiServices;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CynoRex.Core
{
    public class Setup
    {
        public static void Initialize()
        {
            Mvx.RegisterType<IPharmacyDBServices,PharmacyDBServices>();
            Mvx.RegisterType<IWebApi_NameValues_Services, WebApi_NameValues_Services>();
        }
}
}
