/*
 * Maps distance options keyed by kilometersID, storing kilometers and kilometerswithKm as separate
 * text values.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class kilometermaster
    {
        [PrimaryKey]
        public int kilometersID { get; set; }
        public string kilometers { get; set; }
        public string kilometerswithKm { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
