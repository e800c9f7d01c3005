/*
 * Maps report tests keyed by TestID, storing a TestName and a separate TestDescription alongside
 * the refresh time.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class reporttestmaster
    {
        [PrimaryKey]
        public int TestID { get; set; }
        public string TestDescription { get; set; }
        public string TestName { get; set; }
        public string refreshdatetime { get; set; }
    }
}
