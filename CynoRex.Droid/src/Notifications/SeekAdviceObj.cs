namespace CynoRex.Droid.Notifications
{
    /// <summary>
    /// A seek-opinion push message, as NotifRecieveObj carries it.
    /// </summary>
    public class SeekAdviceObj
    {
    }
}
