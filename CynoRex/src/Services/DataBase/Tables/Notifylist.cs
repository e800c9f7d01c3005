/*
 * Defines the sqlite-net table notifylist: one row per notification text, holding the order,
 * response, request, user and role ids and names that go with it.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class notifylist
    {
        /// <summary>
        /// ID carries no mapping attribute, so it is an ordinary integer column and not the table
        /// key.
        /// </summary>
        public int ID { get; set; }

        public string RequestName { get; set; }

        public string PharmacyName { get; set; }

        public string UserName { get; set; }

        public string DeliveryPersonName { get; set; }

        public string Status { get; set; }

        public string PharmacyRejectReason { get; set; }

        public int OrderID { get; set; }

        public int ResponseID { get; set; }

        public int MedicineRequestID { get; set; }

        public int UserID { get; set; }

        public int RoleID { get; set; }

        /// <summary>
        /// [Unique] makes sqlite-net build a unique index on NotifyText. Inserting a second row
        /// with the same text fails with a constraint error, and the first row is kept.
        /// </summary>
        [Unique]
        public string NotifyText { get; set; }

    }
}
