/*
 * Defines the sqlite-net table userhealthHabitsdetails, keyed on HabitsId, with one row of habit
 * answers, a consumption id and its name per userid.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class userhealthHabitsdetails
    {
        [PrimaryKey]
        public int HabitsId { get; set; }

        public int userid { get; set; }

        /// <summary>
        /// smokerid and alcoholid are text columns despite their names, while consumptionid is an
        /// integer whose name is copied into ConsumptionName.
        /// </summary>
        public string smokerid { get; set; }

        public string alcoholid { get; set; }

        public int consumptionid { get; set; }

        public string ConsumptionName {get; set;}

        public int createdby { get; set; }

        public int updatedby { get; set; }

        public string refreshdatetime { get; set; }

        public string languagetype { get; set; }
    }
}
