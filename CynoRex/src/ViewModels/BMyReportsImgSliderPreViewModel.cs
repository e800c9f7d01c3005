/*
 * An MvvmCross view model with only an empty constructor; it holds no state, exposes no commands
 * and performs no navigation itself.
 */
using MvvmCross.Core.ViewModels;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.Tables;
using CynoRex.Services.WebApi.WebApiInterfaces;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.DBServices;
using Newtonsoft.Json.Linq;

namespace CynoRex.ViewModels
{
    public class BMyReportsImgSliderPreViewModel : MvxViewModel
    {
        public BMyReportsImgSliderPreViewModel()
        {
        }
    }
}
