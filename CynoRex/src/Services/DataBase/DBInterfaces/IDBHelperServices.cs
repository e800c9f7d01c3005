namespace CynoRex.Services.DataBase.DBInterfaces
{
    using CynoRex.ViewModels;
    using CynoRex.Services.DataBase.MasterTables;
    using CynoRex.Models.WebApiModelAsync;
    using CynoRex.Services.DataBase.Tables;

    /// <summary>
    /// Interace for designing the DBHelper Services
    /// </summary>
    public interface IDBHelperServices
    {
        /// <summary>
        /// Getuserlogindetailslistfroms the database.
        /// </summary>
        /// <returns> bool</returns>
        bool getuserlogindetailslistfromDB();

        /// <summary>
        /// Inserts this instance.
        /// </summary>
        /// <returns> bool</returns>
        bool Insert();

        /// <summary>
        /// Deletes this instance.
        /// </summary>
        void Delete();

        /// <summary>
        /// Updates this instance.
        /// </summary>
        void Update();

        /// <summary>
        /// Selects this instance.
        /// </summary>
        void Select();
    }
}
