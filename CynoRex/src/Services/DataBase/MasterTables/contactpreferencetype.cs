/*
 * Maps contact preference entries keyed by usertypeid, the same key name that usertypemaster uses.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class contactpreferencetype
    {
        [PrimaryKey]
        public int usertypeid { get; set; }
        public string usertypename { get; set; }
        public string refreshdatetime { get; set; }
    }

}
