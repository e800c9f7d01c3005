/*
 * Defines the sqlite-net table userhealthDiabeticdetails, keyed on DiabeticInfoId. Its columns
 * match UserDiabeticHistory name for name.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class userhealthDiabeticdetails
    {
        /// <summary>
        /// The caller supplies the key, and a repeat insert fails.
        /// </summary>
        [PrimaryKey]
        public int DiabeticInfoId { get; set; }

        public int userid { get; set; }

        /// <summary>
        /// fastingid, postingid and randomid are decimals, stored in floating-point columns.
        /// </summary>
        public decimal fastingid { get; set; }

        public decimal postingid { get; set; }

        public int procedureid { get; set; }

        public decimal randomid { get; set; }

        /// <summary>
        /// The observation date is text, so SQL comparison on it is by string.
        /// </summary>
        public string dateofobservation { get; set; }

        public int diabeticTypeId { get; set; }

        /// <summary>
        /// range is an integer here, while the cholesterol tables keep range as text.
        /// </summary>
        public int range { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string refreshdatetime { get; set; }

        public string languagetype { get; set; }

        public string procedureName { get; set; }

        public string diabeticTypename { get; set; }

        public string level { get; set; }

        public string risk { get; set; }

        public string colorcodes { get; set; }

        public int diabeticreadingid { get; set; }

        /// <summary>
        /// The pp-prefixed level, risk and colour code form a second result set beside level, risk
        /// and colorcodes.
        /// </summary>
        public string pplevel { get; set; }

        public string pprisk { get; set; }

        public string ppcolorcode { get; set; }

        public string comments { get; set; }

        public int commentid { get; set; }
    }
}
