/*
 * Defines the sqlite-net table allergymaster, keyed on allergyId, with a name, a languagetype and
 * a text refresh stamp per row.
 */
namespace CynoRex.Services.DataBase.MasterTables
{
    using SQLite;

    public class allergymaster
    {
        [PrimaryKey]
        public int allergyId { get; set; }

        public string allergyname { get; set; }

        public string languagetype { get; set; }

        public string refreshdatetime { get; set; }
    }
}
