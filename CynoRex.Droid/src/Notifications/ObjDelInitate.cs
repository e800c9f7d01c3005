/*
 * A plain data holder with settable properties and no logic or checks. Each int property starts at
 * 0 and each string at null until whoever fills the object sets it.
 */
using Android.Content;

namespace CynoRex.Droid.Notifications
{
    /// <summary>
    /// The values of one received push message, read from its extras by message type.
    /// </summary>
    public class ObjDelInitate
    {
        /// <summary>
        /// Holding a Context keeps it reachable for as long as this object lives.
        /// </summary>
        public Context mContext { get; set; }
        public string notifId { get; set; }
        public string messageType { get; set; }
        public string message { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// An id left unset reads 0, the same as an id of 0 that was actually received.
        /// </summary>
        public int RoleID { get; set; }
        public int Userid { get; set; }
        public int Orderid { get; set; }
        public int DeliverPerID { get; set; }
        public string DeliverPerName { get; set; }
        public int MedRequestID { get; set; }
        public int MedResponseID { get; set; }
        public int PrescID { get; set; }
        public int PharmaID { get; set; }
        public string PharaName { get; set; }
        public string Reason { get; set; }
        public string LogUserName { get; set; }
        public string UserName { get; set; }
        public string SendUserName { get; set; }
        public string SendContactNumber { get; set; }
        /// <summary>
        /// IsSender is a string rather than a bool, so its values are whatever text was stored in
        /// it.
        /// </summary>
        public string IsSender { get; set; }
        public int ConnStatusId { get; set; }
        public int MedicineScheduleId { get; set; }
        public string MedicineName { get; set; }
        /// <summary>
        /// The schedule's date and time are kept as separate strings, and no format is enforced on
        /// either.
        /// </summary>
        public string MedicineScheduleDate { get; set; }
        public string MedicineScheduleTime { get; set; }
    }
}
