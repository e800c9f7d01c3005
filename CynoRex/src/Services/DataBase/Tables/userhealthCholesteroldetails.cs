/*
 * Defines the sqlite-net table userhealthCholesteroldetails, keyed on CholesterolInfoId. Its
 * columns match UserCholesterolHistory name for name, so rows can be copied between the two by
 * property.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class userhealthCholesteroldetails
    {
        /// <summary>
        /// The key is supplied by the caller, and an existing value fails on Insert.
        /// </summary>
        [PrimaryKey]
        public int CholesterolInfoId { get; set; }

        public int cholesterolReadingId { get; set; }

        public int userid { get; set; }

        /// <summary>
        /// The four decimal readings are stored in floating-point columns by sqlite-net.
        /// </summary>
        public decimal hdlCholesterol { get; set; }

        public decimal ldlCholesterol { get; set; }

        public decimal TriglycerIdes { get; set; }

        public decimal TotaCholesterol { get; set; }

        public int CholesterolId { get; set; }

        public string cholesterolname { get; set; }

        /// <summary>
        /// The observation date is text, so SQL ordering on it is by string.
        /// </summary>
        public string DateofObservation { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string refreshdatetime { get; set; }

        public string languagetype { get; set; }

        /// <summary>
        /// range and colorcodes hold one overall result. The hdl, ldl and tg pairs below each hold
        /// their own range and colour code.
        /// </summary>
        public string range { get; set; }

        public string colorcodes { get; set; }

        public string comments { get; set; }

        public int cholestorolhdlid { get; set; }

        public int cholestorolldlid { get; set; }

        public int cholestoroltgid { get; set; }

        public string hdlrange { get; set; }

        public string hdlcolorcodes { get; set; }

        public string ldlrange { get; set; }

        public string ldlcolorcodes { get; set; }

        public string tgrange { get; set; }

        public string tgcolorcodes { get; set; }
    }
}
