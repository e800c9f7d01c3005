/*
 * Holds the doctor search results that the search adapter shares.
 */
using CynoRex.Models.WebApiModelAsync;
using System.Collections.Generic;

namespace CynoRex.Droid.Views
{
    public class DSitems{
        public static List<ObjSearchDoctorsList> DoctorSearchResultItems = new List<ObjSearchDoctorsList>();

    }
}
