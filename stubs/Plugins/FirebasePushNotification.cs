// Stand-in for Plugin.FirebasePushNotification, which no registry here serves: the device's push
// service, with only the members that the app calls. Registering gives the device a token;
// IssueToken and Send do the push server's part.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);
    public delegate void FirebasePushNotificationDataEventHandler(object source, FirebasePushNotificationDataEventArgs e);

    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token) => Token = token;
        public string Token { get; }
    }

    public class FirebasePushNotificationResponseEventArgs : EventArgs
    {
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data) => Data = data;
        public IDictionary<string, object> Data { get; }
    }

    public static class CrossFirebasePushNotification
    {
        public static FirebasePushNotificationManager Current { get; set; } = new FirebasePushNotificationManager();
    }

    public class FirebasePushNotificationManager
    {
        readonly HashSet<string> topics = new HashSet<string>();

        public string Token { get; private set; }
        public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
        public event FirebasePushNotificationDataEventHandler OnNotificationReceived;

        public void Subscribe(string topic) => topics.Add(topic);

        public void RegisterForPushNotifications()
        {
            if (Token == null)
                IssueToken();
        }

        /// <summary>
        /// The token here is a random GUID made locally, not one from Firebase Cloud Messaging, and
        /// it stays null until registration or this call.
        /// </summary>
        public void IssueToken()
        {
            Token = Guid.NewGuid().ToString("N");
            OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(Token));
        }

        public void Send(string topic, IDictionary<string, object> data)
        {
            if (topics.Contains(topic))
                OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));
        }
    }
}
