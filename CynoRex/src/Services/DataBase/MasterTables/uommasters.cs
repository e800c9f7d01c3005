/*
 * Maps units keyed by unitsofmeasurementid; groupofuomid repeats a guommasters key, so many units
 * can belong to one group.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class uommasters
    {
        [PrimaryKey]
        public int unitsofmeasurementid { get; set; }
        public string unitsofmeasurementname { get; set; }
        public int groupofuomid { get; set; }
        public string languagetype { get; set; }
        public string refreshdatetime { get; set; }
    }
}
