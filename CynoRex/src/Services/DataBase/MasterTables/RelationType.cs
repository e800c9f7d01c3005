/*
 * Maps relation names keyed by RelationID, with refreshdatetime kept as plain text.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class RelationType
    {
        [PrimaryKey]
        public int RelationID { get; set; }
        public string RelatioName { get; set; }
        public string refreshdatetime { get; set; }
    }
}
