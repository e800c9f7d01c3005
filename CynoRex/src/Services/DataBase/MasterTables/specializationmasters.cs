/*
 * Maps specializations keyed by Specializationid, with each name and refresh time stored as text.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class specializationmasters
    {
        [PrimaryKey]
        public int Specializationid { get; set; }
        public string SpecializationName { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
