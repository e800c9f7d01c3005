/*
 * Defines the sqlite-net table UserCholesterolHistory, keyed on CholesterolInfoId. Its columns
 * match userhealthCholesteroldetails name for name, so rows can be moved between the two by
 * property.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class UserCholesterolHistory
    {
        /// <summary>
        /// The attribute applies across the blank line. The key is supplied by the caller, and a
        /// repeated value fails on insert.
        /// </summary>
        [PrimaryKey]

        public int CholesterolInfoId { get; set; }

        public int cholesterolReadingId { get; set; }

        public int userid { get; set; }

        /// <summary>
        /// The four decimal readings go into floating-point columns under sqlite-net's decimal
        /// mapping.
        /// </summary>
        public decimal hdlCholesterol { get; set; }

        public decimal ldlCholesterol { get; set; }

        public decimal TriglycerIdes { get; set; }

        public decimal TotaCholesterol { get; set; }

        public int CholesterolId { get; set; }

        public string cholesterolname { get; set; }

        /// <summary>
        /// The date is kept as text, so SQL ordering or comparison on it is by string, not by
        /// calendar date.
        /// </summary>
        public string DateofObservation { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string refreshdatetime { get; set; }

        public string languagetype { get; set; }

        public string range { get; set; }

        public string colorcodes { get; set; }

        public string comments { get; set; }

        public int cholestorolhdlid { get; set; }

        public int cholestorolldlid { get; set; }

        public int cholestoroltgid { get; set; }

        /// <summary>
        /// Each of the hdl, ldl and tg readings has its own range and colour-code pair, alongside
        /// the shared range and colorcodes above.
        /// </summary>
        public string hdlrange { get; set; }

        public string hdlcolorcodes { get; set; }

        public string ldlrange { get; set; }

        public string ldlcolorcodes { get; set; }

        public string tgrange { get; set; }

        public string tgcolorcodes { get; set; }
    }
}
