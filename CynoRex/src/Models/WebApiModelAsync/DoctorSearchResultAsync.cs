/*
 * Holds the reply that the doctor search and the findings-and-investigations calls deserialize
 * into: a success flag with its two messages, plus one list for each kind of record the service
 * can send back.
 */
using System.Collections.Generic;

namespace CynoRex.Models.WebApiModelAsync
{
    /// <summary>
    /// Reply of the doctor search and of the findings and investigations calls; each call fills
    /// the lists it is about.
    /// </summary>
    public class DoctorSearchResultAsync
    {
        /// <summary>
        /// No member has an initializer, so every list the reply leaves out stays null rather than
        /// empty, and readers must check for null before iterating.
        /// </summary>
        public bool IsSuccessful { get; set; }
        public string SuccessMessage { get; set; }
        public string ErrorMessage { get; set; }
        public List<ObjSearchDoctorsList> objSearchDoctorsList { get; set; }
        public List<ObjFindingandInvestigationList> ObjFindingandInvestigationList { get; set; }
        /// <summary>
        /// The three update lists further down hold subclasses of ObjFaIUpdateList with no added
        /// members, so every update row carries the same finding id and status pair.
        /// </summary>
        public List<ObjFaIUpdateList> ObjFaIUpdateList { get; set; }
        public List<ObjFaIDeleteList> ObjFaIDeleteList { get; set; }
        public List<ObjFaIReportList> ObjFaIReportList { get; set; }
        public List<ObjFaIPrescriptionList> ObjFaIPrescriptionList { get; set; }
        public List<ObjFaIMedicineList> ObjFaIMedicineList { get; set; }
        public List<ObjFaIMedicineTimingsList> ObjFaIMedicineTimingsList { get; set; }
        public List<ObjFaIListByReport> ObjFaIListByReport { get; set; }
        public List<ObjFaIListByPrescription> ObjFaIListByPrescription { get; set; }
        public List<ObjFaIListByMedicine> ObjFaIListByMedicine { get; set; }
        public List<ObjFaIReportUpdateList> ObjFaIReportUpdateList { get; set; }
        public List<ObjFaIPrescriptionUpdateList> ObjFaIPrescriptionUpdateList { get; set; }
        public List<ObjFaIMedicineUpdateList> ObjFaIMedicineUpdateList { get; set; }
    }
}
