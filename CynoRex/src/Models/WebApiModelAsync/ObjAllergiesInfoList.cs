/*
 * Holds one allergy record for a user as settable properties with no logic. The allergy and its
 * severity each appear as an int id beside a string name, and dates are strings rather than
 * DateTime.
 */
namespace CynoRex.Models.WebApiModelAsync
{
    public class ObjAllergiesInfoList
    {
        public int UserId { get; set; }
        public string LanguageType { get; set; }
        public string Refreshdatetime { get; set; }
        public int AllergiesInfoId { get; set; }
        public int AllergyId { get; set; }
        public string AllergyName { get; set; }
        public string FirstObservedDate { get; set; }
        public int SeverityId { get; set; }
        public string SeverityName { get; set; }
        public string Remarks { get; set; }
        public int CreatedBy { get; set; }
        public int UpdatedBy { get; set; }
    }
}
