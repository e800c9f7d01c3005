/*
 * Plain data models with public settable properties and no logic beyond MasterDataModel.ToString.
 */
namespace CynoRex.ViewModels
{
    public class MasterDataModel
    {
        public int id { get; set; }
        public int masterid { get; set; }
        public string title { get; set; }
        public bool checkbox { get; set; }
        public string titleforKm { get; set; }
        public bool IsUnit { get; set; }
        public string name { get; set; }

        /// <summary>
        /// Returning title makes controls and string conversions that call ToString show the title
        /// instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return title;
        }
    }

    public class Kilometers
    {
        public int id { get; set; }
        public string title { get; set; }
    }

    /// <summary>
    /// Holds both the ids and the display names for state, district, subdivision and village. Each
    /// pair is set separately, so nothing keeps an id and its name matching.
    /// </summary>
    public class RegionDetails {
        public string SearchString { get; set; }
        public int StateID { get; set; }
        public int DistrictId { get; set; }
        public int SubdivisionId { get; set; }
        public int VillageId { get; set; }
        public string StateName { get; set; }
        public string DistictName { get; set; }
        public string SubdivisionName { get; set; }
        public string VillageName { get; set; }
        public string GEONames { get; set; }
        public string LanguageType { get; set; }
    }
    
}
