/*
 * Defines the sqlite-net table userhealthBPdetails, keyed on bloodpressureinfoid. It has the same
 * columns as UserBPHistory except for one spelling.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class userhealthBPdetails
    {
        /// <summary>
        /// The key is set by the caller, and a duplicate fails on insert.
        /// </summary>
        [PrimaryKey]
        public int bloodpressureinfoid { get; set; }

        public int userid { get; set; }

        /// <summary>
        /// The decimal readings are stored by sqlite-net in floating-point columns.
        /// </summary>
        public decimal systolicid { get; set; }

        public decimal diastolicid { get; set; }

        public int bpcategoryid { get; set; }

        public int bloodpressureMasterId { get; set; }

        public string bpcategoryName { get; set; }

        public string category { get; set; }

        /// <summary>
        /// The observation date is text, so SQL comparison on it is by string.
        /// </summary>
        public string dateofobservation { get; set; }

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string refreshdatetime { get; set; }

        public string languagetype { get; set; }

        public string colorcode { get; set; }

        public string comments { get; set; }

        public int commentid { get; set; }

        /// <summary>
        /// This is spelled colourcodes here and colorcodes in UserBPHistory, so these two columns
        /// do not pair by name.
        /// </summary>
        public string diastoliccolourcodes { get; set; }

        public string diastoliccategory { get; set; }
    }
}
