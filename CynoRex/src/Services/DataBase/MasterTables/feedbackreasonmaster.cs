/*
 * Declares a type with no properties, so it carries no columns.
 */
using SQLite;

namespace CynoRex.Services.DataBase.MasterTables
{
    public class feedbackreasonmaster
    {
    }
}
