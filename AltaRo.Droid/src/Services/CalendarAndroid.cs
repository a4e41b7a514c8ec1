/*
 * Android implementation of ICalendar, registered with the Forms DependencyService. It writes one
 * event row straight into the device calendar provider and reports the outcome as a flag plus a
 * Portuguese message. The work runs synchronously, and the result comes back as an already
 * completed task.
 */
using AltaRo.Droid.Services;
using AltaRo.Services.Interfaces;
using Android.Content;
using Android.Provider;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(CalendarAndroid))]
namespace AltaRo.Droid.Services
{
    public class CalendarAndroid : ICalendar
    {
        public Task<(bool, string)> AddEventToCalendar(DateTime startDate, DateTime endDate, string title, string description, string location)
        {
            var values = new ContentValues();
            // Calendar id 1 is fixed, so the event goes to whichever calendar holds that id.
            values.Put(CalendarContract.Events.InterfaceConsts.CalendarId, 1);
            values.Put(CalendarContract.Events.InterfaceConsts.Title, title);
            values.Put(CalendarContract.Events.InterfaceConsts.Description, description);
            values.Put(CalendarContract.Events.InterfaceConsts.EventLocation, location);
            // Start and end are stored as Unix milliseconds; DateTimeOffset treats a DateTime of
            // unspecified kind as local time.
            values.Put(CalendarContract.Events.InterfaceConsts.Dtstart, new DateTimeOffset(startDate).ToUnixTimeMilliseconds());
            values.Put(CalendarContract.Events.InterfaceConsts.Dtend, new DateTimeOffset(endDate).ToUnixTimeMilliseconds());
            values.Put(CalendarContract.Events.InterfaceConsts.EventTimezone, TimeZoneInfo.Local.Id);

            var uri = Android.App.Application.Context.ContentResolver.Insert(CalendarContract.Events.ContentUri, values);
            if (uri == null)
            {
                return Task.FromResult((false, "Não foi possível adicionar o evento."));
            }
            return Task.FromResult((true, "Evento adicionado na agenda."));
        }
    }
}
