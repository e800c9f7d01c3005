/*
 * Maps power units keyed by PowerUomID; RxTypeID matches typeofmedicine.RxTypeId, and LanguageType
 * tags each row's language.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class poweruommaster
    {
        [PrimaryKey]
        public int PowerUomID { get; set; }
        public int RxTypeID { get; set; }
        public string PowerUomName { get; set; }
        public string LanguageType { get; set; }
        public string RefreshDateTime { get; set; }
    }
}
