/*
 * Maps medicine frequencies keyed by MedicineFrequencyId, each with a name and a text refresh
 * time.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class medicinefrequencymaster
    {
        [PrimaryKey]
        public int MedicineFrequencyId { get; set; }
        public string MedicineFrequencyName { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
