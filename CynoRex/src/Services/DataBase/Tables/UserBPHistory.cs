/*
 * Defines the sqlite-net table UserBPHistory, keyed on bloodpressureinfoid. It has the same
 * columns as userhealthBPdetails except for one spelling.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class UserBPHistory
    {
        /// <summary>
        /// The attribute still applies across the blank line. The key is not auto-incremented, so
        /// the caller sets it, and inserting an existing value fails.
        /// </summary>
        [PrimaryKey]

        public int bloodpressureinfoid { get; set; }

        public int userid { get; set; }

        /// <summary>
        /// sqlite-net stores decimal properties in a floating-point column.
        /// </summary>
        public decimal systolicid { get; set; }

        public decimal diastolicid { get; set; }

        public int bpcategoryid { get; set; }

        public int bloodpressureMasterId { get; set; }

        public string bpcategoryName { get; set; }

        public string category { get; set; }

        public string dateofobservation { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string refreshdatetime { get; set; }

        public string languagetype { get; set; }

        public string colorcode { get; set; }

        public string comments { get; set; }

        public int commentid { get; set; }

        /// <summary>
        /// This is spelled colorcodes here but colourcodes in userhealthBPdetails, so copying
        /// between the two types by matching names will not pair this value.
        /// </summary>
        public string diastoliccolorcodes { get; set; }

        public string diastoliccategory { get; set; }
    }
}
