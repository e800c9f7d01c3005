// Stand-in for the MvvmCross 4 plugins the app uses: Messenger, Location, Sqlite and Color.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MvvmCross.Platform.UI;

namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender) { Sender = sender; }
        public object Sender { get; }
    }

    /// <summary>
    /// The token is not IDisposable here, so only Unsubscribe ends a subscription; in MvvmCross,
    /// disposing the token ends it.
    /// </summary>
    public sealed class MvxSubscriptionToken
    {
        internal MvxSubscriptionToken(Type messageType) { MessageType = messageType; }
        internal Type MessageType { get; }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    /// <summary>Delivers each published message to the subscribers of its type, in the order they subscribed.</summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly List<(MvxSubscriptionToken Token, Action<MvxMessage> Deliver)> _subscriptions = new List<(MvxSubscriptionToken, Action<MvxMessage>)>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            var token = new MvxSubscriptionToken(typeof(TMessage));
            // The delivery action is held strongly until Unsubscribe, whereas the MvvmCross
            // messenger holds a subscription weakly by default and drops it once its token is no
            // longer referenced.
            lock (_subscriptions) _subscriptions.Add((token, m => deliveryAction((TMessage)m)));
            return token;
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage
        {
            lock (_subscriptions) _subscriptions.RemoveAll(s => s.Token == token);
        }

        public int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            lock (_subscriptions) return _subscriptions.Count(s => s.Token.MessageType == typeof(TMessage));
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<Action<MvxMessage>> receivers;
            lock (_subscriptions) receivers = _subscriptions.Where(s => s.Token.MessageType == typeof(TMessage)).Select(s => s.Deliver).ToList();
            foreach (var deliver in receivers) deliver(message);
        }
    }
}

namespace MvvmCross.Plugins.Location
{
    public enum MvxLocationAccuracy { Fine, Coarse }

    public class MvxLocationOptions
    {
        public MvxLocationAccuracy Accuracy { get; set; }
    }

    public class MvxCoordinates
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class MvxGeoLocation
    {
        public MvxCoordinates Coordinates { get; set; } = new MvxCoordinates();
    }

    public class MvxLocationError
    {
        public MvxLocationError(string code) { Code = code; }
        public string Code { get; }
        public override string ToString() => Code;
    }

    public interface IMvxLocationWatcher
    {
        void Start(MvxLocationOptions options, Action<MvxGeoLocation> success, Action<MvxLocationError> error);
        void Stop();
        MvxGeoLocation CurrentLocation { get; }
    }

    /// <summary>
    /// Stands in for the device's location service: the position is the one set in DeviceLocation
    /// (a test or the host sets it); with none set, Start reports an error.
    /// </summary>
    public class MvxLocationWatcher : IMvxLocationWatcher
    {
        public static MvxGeoLocation DeviceLocation { get; set; }

        public MvxGeoLocation CurrentLocation { get; private set; }

        /// <summary>
        /// Start reports the set position once, at the time of the call, and Stop has nothing to
        /// end; a real watcher keeps calling success with each new position until it is stopped.
        /// </summary>
        public void Start(MvxLocationOptions options, Action<MvxGeoLocation> success, Action<MvxLocationError> error)
        {
            CurrentLocation = DeviceLocation;
            if (CurrentLocation == null) error?.Invoke(new MvxLocationError("PositionUnavailable"));
            else success?.Invoke(CurrentLocation);
        }

        public void Stop() { }
    }
}

namespace MvvmCross.Plugins.Sqlite
{
    public interface IMvxSqliteConnectionFactory
    {
        SQLite.SQLiteConnection GetConnection(string name);
    }

    /// <summary>Opens the named database file in the app's local storage.</summary>
    public class MvxSqliteConnectionFactory : IMvxSqliteConnectionFactory
    {
        public SQLite.SQLiteConnection GetConnection(string name) =>
            new SQLite.SQLiteConnection(Path.Combine(PCLStorage.FileSystem.Current.LocalStorage.Path, name));
    }
}

namespace MvvmCross.Plugins.Color
{
    public abstract class MvxColorValueConverter<T>
    {
        public MvxColor Convert(object value, object parameter, CultureInfo culture) => Convert((T)value, parameter, culture);

        protected abstract MvxColor Convert(T value, object parameter, CultureInfo culture);
    }
}
