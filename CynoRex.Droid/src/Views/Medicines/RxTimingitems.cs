using System.Collections.Generic;
using CynoRex.Services.DataBase.MasterTables;
using CynoRex.Services.DataBase.Tables;

namespace CynoRex.Droid.Views.Medicines
{
    /// <summary>
    /// Shared static lists of the medicine timings: the standard and the user's own timings shown by the edit screen's
    /// adapter, and the ones already chosen.
    /// </summary>
    public class RxTimingitems
    {
        public static List<rxtimingsmaster> RxtimingsItems = new List<rxtimingsmaster>();
        public static List<rxtimingsmaster> RxtimingsItemsForTrue = new List<rxtimingsmaster>();
        public static List<userRxtimingslist> UserRxtimingsItems = new List<userRxtimingslist>();
        public static rxtimingsmaster Objrxtimingslist;
        public static rxtimingsmaster ObjrxtimingslistForTrue;
    }
}
