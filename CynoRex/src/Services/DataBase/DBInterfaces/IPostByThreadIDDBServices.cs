namespace CynoRex.Services.DataBase.DBInterfaces
{
    /// <summary>
    /// The posts of one thread in the local database; PostByThreadIDDBServices has only static members.
    /// </summary>
    public interface IPostByThreadIDDBServices
    {
    }
}
