/*
 * Maps diagnostic centers keyed by DiagnosticCenterID, with name and refresh time stored as text.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class diagnosticmaster
    {
        [PrimaryKey]
        public int DiagnosticCenterID { get; set; }
        public string DiagnosticCenterName { get; set; }
        public string refreshdatetime { get; set; }
    }

}
