/*
 * Maps a sqlite-net table of consumption names keyed by consumptionId, each row tagged with
 * languageType text.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class ConsumptionMaster
    {
        [PrimaryKey]
        public int consumptionId { get; set; }
        public string consumptionname { get; set; }
        public string languageType { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
