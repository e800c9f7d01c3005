/*
 * Defines the sqlite-net table addresstypemaster: one row per addresstypeid, with each property
 * name used as the column name.
 */
namespace CynoRex.Services.DataBase.MasterTables
{
    using SQLite;

    public class addresstypemaster
    {
        [PrimaryKey]
        public int addresstypeid { get; set; }

        public string addresstypename { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string RefreshDateTime { get; set; }
    }
}
