// Stand-in for the Android device (Mono.Android), which can't be had here: only the members that
// AltaRo.Droid calls. The device's parts keep what they are given, so a run can read it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public Views.Window Window { get; } = new Views.Window();

        // The device calls these as it moves the activity through its lifecycle.
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
        public void PerformStop() => OnStop();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
    }

    public static class Application
    {
        public static Context Context { get; } = new Context();
    }

    public enum NotificationImportance { Default = 3 }

    public class NotificationChannel
    {
        /// <summary>
        /// The importance argument is dropped in this stub; Android's channel keeps it as its
        /// Importance.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
        public string Description { get; set; }
    }

    public class Notification
    {
        public string ChannelId { get; private set; }
        public string Title { get; private set; }
        public string Text { get; private set; }
        public int SmallIcon { get; private set; }
        public Bundle Extras { get; private set; }

        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId) => notification.ChannelId = channelId;
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
            public Builder SetExtras(Bundle extras) { notification.Extras = extras; return this; }
            public Notification Build() => notification;
        }
    }

    public class NotificationManager
    {
        static readonly NotificationManager device = new NotificationManager();

        public Dictionary<string, NotificationChannel> Channels { get; } = new Dictionary<string, NotificationChannel>();
        public Dictionary<int, Notification> Shown { get; } = new Dictionary<int, Notification>();

        public static NotificationManager FromContext(Context context) => device;
        public void CreateNotificationChannel(NotificationChannel channel) => Channels[channel.Id] = channel;
        public void Notify(int id, Notification notification) => Shown[id] = notification;
    }
}

namespace Android.Content
{
    public class Context
    {
        static readonly ContentResolver resolver = new ContentResolver();

        public ContentResolver ContentResolver => resolver;
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        /// <summary>
        /// The action is ignored in this stub; Android's Intent keeps it as its Action.
        /// </summary>
        public Intent(string action, Net.Uri uri) => Data = uri;
        public Net.Uri Data { get; }
    }

    public class ContentValues : Dictionary<string, object>
    {
        public void Put(string key, object value) => this[key] = value;
    }

    public class ContentResolver
    {
        public List<ContentValues> Rows { get; } = new List<ContentValues>();

        /// <summary>
        /// This stub stores every row and returns a fresh uri, never null and with no permission
        /// check, unlike Android, which throws for a calendar insert without the calendar write
        /// permission.
        /// </summary>
        public Net.Uri Insert(Net.Uri uri, ContentValues values)
        {
            Rows.Add(values);
            return Net.Uri.Parse(uri + "/" + Rows.Count);
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text) => this.text = text;
        public static Uri Parse(string text) => new Uri(text);
        public override string ToString() => text;
    }
}

namespace Android.Provider
{
    public static class CalendarContract
    {
        public static class Events
        {
            public static readonly Net.Uri ContentUri = Net.Uri.Parse("content://com.android.calendar/events");

            public static class InterfaceConsts
            {
                public const string CalendarId = "calendar_id";
                public const string Title = "title";
                public const string Description = "description";
                public const string EventLocation = "eventLocation";
                public const string Dtstart = "dtstart";
                public const string Dtend = "dtend";
                public const string EventTimezone = "eventTimezone";
            }
        }
    }
}

namespace Android.OS
{
    public class Bundle : Dictionary<string, string>
    {
        public void PutString(string key, string value) => this[key] = value;
    }
}

namespace Android.Views
{
    public enum SoftInput { AdjustResize = 16 }

    public class Window
    {
        public SoftInput SoftInputMode { get; private set; }
        public int StatusBarColor { get; private set; }

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void SetStatusBarColor(Graphics.Color color) => StatusBarColor = color.ToArgb();
    }

    public class View
    {
        public Drawable Background { get; set; }
    }

    public class ViewGroup : View { }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        Color(int argb) => this.argb = argb;
        public int ToArgb() => argb;

        /// <summary>
        /// Unlike Android's parseColor, this accepts the hex with or without '#', accepts no colour
        /// names, and does not reject lengths other than six or eight digits.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString.TrimStart('#');
            var value = Convert.ToUInt32(hex, 16);
            return new Color((int)(hex.Length == 6 ? value | 0xFF000000 : value));
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable { }
}

namespace Android.Webkit
{
    public interface IValueCallback { }

    public class CookieManager
    {
        public static CookieManager Instance { get; } = new CookieManager();
        public List<string> Cookies { get; } = new List<string>();

        public void RemoveAllCookies(IValueCallback callback) => Cookies.Clear();
    }

    public class WebStorage
    {
        public static WebStorage Instance { get; } = new WebStorage();
        public List<string> Data { get; } = new List<string>();

        public void DeleteAllData() => Data.Clear();
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Drawable
        {
            public const int IcDialogInfo = 17301659;
        }
    }
}
