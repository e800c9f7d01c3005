/*
 * Defines the sqlite-net table UserDiabeticHistory, keyed on DiabeticInfoId. Its columns match
 * userhealthDiabeticdetails name for name.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class UserDiabeticHistory
    {
        /// <summary>
        /// The key is not auto-incremented: the caller supplies DiabeticInfoId, and inserting a
        /// duplicate fails.
        /// </summary>
        [PrimaryKey]
        public int DiabeticInfoId { get; set; }

        public int userid { get; set; }

        /// <summary>
        /// fastingid, postingid and randomid are decimals, stored by sqlite-net in floating-point
        /// columns, while procedureid stays an integer.
        /// </summary>
        public decimal fastingid { get; set; }

        public decimal postingid { get; set; }

        public int procedureid { get; set; }

        public decimal randomid { get; set; }

        /// <summary>
        /// This is a text column, so sorting by it in SQL is by string.
        /// </summary>
        public string dateofobservation { get; set; }

        public int diabeticTypeId { get; set; }

        /// <summary>
        /// range is an int here, unlike the string range columns of the cholesterol tables.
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
        /// The pp-prefixed level, risk and colour code sit beside level, risk and colorcodes, so
        /// each row carries two sets of these results.
        /// </summary>
        public string pplevel { get; set; }

        public string pprisk { get; set; }

        public string ppcolorcode { get; set; }

        public string comments { get; set; }

        public int commentid { get; set; }
    }
}
