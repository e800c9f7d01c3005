using System.Collections.Generic;
using System.Linq;
using CynoRex.PCLUtils;
using CynoRex.Services.DataBase.DBInterfaces;
using CynoRex.Services.DataBase.Tables;
using MvvmCross.Platform;
using MvvmCross.Plugins.Sqlite;

namespace CynoRex.Services.DataBase.DBServices
{
    public class DBHelperServices : IDBHelperServices
    {
        /// <summary>
        /// The lastrefreshapi ids the screens select. Each starts at a date before any record, so
        /// the first sign-in fetches everything.
        /// </summary>
        static readonly int[] ApiIds = { 103, 107, 108, 109, 110, 113, 114, 120, 122, 123, 124, 127, 130, 131, 134, 135, 136, 137, 138, 140, 141, 142, 143, 144, 145, 146, 148, 149, 150, 152, 153, 154, 155, 157, 159, 160, 161, 162, 164, 165, 166, 167, 168, 170, 171, 172, 173, 174, 175, 178, 179, 180, 181, 182, 186, 187, 190, 191, 194, 195, 199, 200, 201, 202, 203, 204, 205, 206, 207 };

        public static List<lastrefreshapi> LastrefreshDefaultList()
        {
            return ApiIds.Select(id => new lastrefreshapi { id = id, apiname = id.ToString(), lastupdateddate = "2015-01-01" }).ToList();
        }

        /// <summary>
        /// Opens ApiConstants._gbconnection at ApiConstants.DataBaseName in local storage, creates
        /// every table of Tables and MasterTables that is missing, and adds the default
        /// lastrefreshapi rows that are missing. The start calls it before any screen. Classes
        /// there without members, or with an object or list member, are not tables.
        /// </summary>
        public static void OpenDataBase()
        {
            ApiConstants._gbconnection = Mvx.Resolve<IMvxSqliteConnectionFactory>().GetConnection(ApiConstants.DataBaseName);
            foreach (var table in typeof(lastrefreshapi).Assembly.GetTypes().Where(t => t.IsClass && !t.IsNested
                && (t.Namespace == typeof(lastrefreshapi).Namespace || t.Namespace == typeof(MasterTables.titlemaster).Namespace)
                && t.GetProperties().Any() && t.GetProperties().All(p => p.PropertyType != typeof(object) && !p.PropertyType.IsGenericType)))
                ApiConstants._gbconnection.CreateTable(table);
            new LastRefreshDBServices().Insert(LastrefreshDefaultList());
        }

        public bool getuserlogindetailslistfromDB()
        {
            return ApiConstants._gbconnection.Table<userlogindetails>().Count() > 0;
        }

        public bool Insert()
        {
            new LastRefreshDBServices().Insert(LastrefreshDefaultList());
            return true;
        }

        public void Delete()
        {
        }

        public void Update()
        {
        }

        public void Select()
        {
        }
    }
}
