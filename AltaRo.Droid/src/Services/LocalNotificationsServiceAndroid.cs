/*
 * Shows Android local notifications on a single app channel, copying the given key-value data into
 * the notification's extras; ReceiveNotification does the same with no data. Each call re-creates
 * the channel, which Android ignores for an existing id apart from updating its name and
 * description.
 */
using AltaRo.Droid.Services;
using AltaRo.Interfaces;
using Android.App;
using Android.OS;
using System.Collections.Generic;
using Xamarin.Forms;

[assembly: Dependency(typeof(LocalNotificationsServiceAndroid))]
namespace AltaRo.Droid.Services
{
    public class LocalNotificationsServiceAndroid : ILocalNotificationsService
    {
        /// <summary>
        /// Static counter shared by all instances and incremented before each Notify, so ids start
        /// at 1 and each notification gets a new id instead of replacing the last one.
        /// </summary>
        static int notificationId;

        public void ShowNotification(string title, string message, IDictionary<string, string> data)
        {
            var context = Android.App.Application.Context;
            var manager = NotificationManager.FromContext(context);
            manager.CreateNotificationChannel(new NotificationChannel(Settings.CHANNEL_ID, Settings.CHANNEL_NAME, NotificationImportance.Default)
            {
                Description = Settings.CHANNEL_DESCRIPTION
            });

            var extras = new Bundle();
            foreach (var item in data)
            {
                extras.PutString(item.Key, item.Value);
            }

            var notification = new Notification.Builder(context, Settings.CHANNEL_ID)
                .SetContentTitle(title)
                .SetContentText(message)
                .SetSmallIcon(Android.Resource.Drawable.IcDialogInfo)
                .SetExtras(extras)
                .Build();
            manager.Notify(++notificationId, notification);
        }

        public void ReceiveNotification(string title, string message)
        {
            ShowNotification(title, message, new Dictionary<string, string>());
        }
    }
}
