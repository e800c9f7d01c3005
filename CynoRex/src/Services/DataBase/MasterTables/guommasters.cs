/*
 * Maps unit groups keyed by groupofuomid, the value that uommasters rows carry to join a group.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class guommasters
    {
        [PrimaryKey]
        public int groupofuomid { get; set; }
        public string groupofuomname { get; set; }
        public string languagetype { get; set; }
        public string refreshdatetime { get; set; }
    }
}
