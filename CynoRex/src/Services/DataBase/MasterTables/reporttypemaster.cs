/*
 * Maps report types keyed by ReportTypeID, holding name, ReportDescription and refresh time as
 * strings.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class reporttypemaster
    {
        [PrimaryKey]
        public int ReportTypeID { get; set; }
        public string ReportTypeName { get; set; }
        public string ReportDescription { get; set; }
        public string refreshdatetime { get; set; }
    }
}
