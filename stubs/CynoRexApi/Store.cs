// Stands in for the app's backend web API: its state, held in memory. One Table<T> per entity; the
// master lists come from Data/masters.json, keyed by the list name the client reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace CynoRexApi
{
    /// <summary>Partial: each area's endpoint file adds the tables of its own entities.</summary>
    public partial class Store
    {
        public Store(string mastersPath)
        {
            Masters = JsonNode.Parse(File.ReadAllText(mastersPath)).AsObject();
        }

        public JsonObject Masters { get; }

        public Table<User> Users { get; } = new Table<User>();

        /// <summary>A copy of the master list stored under listName.</summary>
        public JsonArray MasterList(string listName)
        {
            return Masters[listName].DeepClone().AsArray();
        }

        /// <summary>The nameKey of the row of listName whose idKey is id; "" when there is none.</summary>
        public string MasterName(string listName, string idKey, int id, string nameKey)
        {
            var row = Masters[listName].AsArray().FirstOrDefault(r => (int)r[idKey] == id);
            return row == null ? "" : (string)row[nameKey];
        }
    }

    /// <summary>A stored record: its id, given by the table, and the time it last changed.</summary>
    public class Row
    {
        public int Id { get; set; }
        public string RefreshDateTime { get; set; } = Now();

        public void Touch()
        {
            RefreshDateTime = Now();
        }

        static string Now()
        {
            return DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    public class Table<T> where T : Row
    {
        readonly List<T> rows = new List<T>();
        int lastId;

        public T Add(T row)
        {
            lock (rows)
            {
                row.Id = ++lastId;
                rows.Add(row);
            }
            return row;
        }

        public T Find(Func<T, bool> match)
        {
            lock (rows) return rows.FirstOrDefault(match);
        }

        public List<T> Where(Func<T, bool> match)
        {
            lock (rows) return rows.Where(match).ToList();
        }

        public int Remove(Func<T, bool> match)
        {
            lock (rows) return rows.RemoveAll(r => match(r));
        }
    }

    /// <summary>A registered user: the login (mobile number and PIN) and the profile.</summary>
    public class User : Row
    {
        public string Phone { get; set; } = "";
        public string Pin { get; set; } = "";
        public string VerificationCode { get; set; } = "";
        public bool IsActive { get; set; }
        public int TitleId { get; set; }
        public string FirstName { get; set; } = "";
        public string MiddleName { get; set; } = "";
        public string LastName { get; set; } = "";
        public int Gender { get; set; }
        public string DateofBirth { get; set; } = "";
        public int Age { get; set; }
        public string EmailID { get; set; } = "";
        public string Address { get; set; } = "";
        public string PlaceID { get; set; } = "";
        public string Location { get; set; } = "";
        public string Lattitude { get; set; } = "";
        public string Longitude { get; set; } = "";
        public string Locality { get; set; } = "";
        public string PostalCode { get; set; } = "";
        public string RegisterNumber { get; set; } = "";
        public int CountryID { get; set; }
        public int ContactTypeId { get; set; }
        public int UserTypeId { get; set; }
        public int SubscriptionTypeId { get; set; }
        public int PreferredLanguage { get; set; }
        public byte[] Photo { get; set; }

        public string Status => IsActive ? "Verified" : "Not Verified";
    }
}
