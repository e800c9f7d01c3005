/*
 * MvvmCross message carrying one MyConnectionsModel item with its sender.
 */
using CynoRex.Models;
using MvvmCross.Plugins.Messenger;

namespace CynoRex.Messengers
{
    public class MutualConnectionClickMessenger : MvxMessage
    {
        public MutualConnectionClickMessenger(object sender, object item) : base(sender)
        {
            // Direct cast: an item of another type throws InvalidCastException.
            MutualConnection = (MyConnectionsModel)item;
        }

        public MyConnectionsModel MutualConnection { get; set; }
    }
}
