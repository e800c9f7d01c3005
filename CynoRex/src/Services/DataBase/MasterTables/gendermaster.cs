/*
 * Maps genders keyed by genderid, recording createdby and updatedby as integer ids alongside the
 * name and refresh time.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class gendermaster
    {
        [PrimaryKey]
        public int genderid { get; set; }
        public string gendername { get; set; }
        public int createdby { get; set; }
        public int updatedby { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
