/*
 * Plain holder for one calendar event's fields, matching the arguments of
 * ICalendar.AddEventToCalendar.
 */
using System;

namespace AltaRo.Models
{
    public class EventCalendar
    {
        public string title { get; set; }
        public string description { get; set; }
        public string location { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
    }
}
