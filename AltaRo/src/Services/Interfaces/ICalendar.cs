/*
 * Contract for adding an event to the device calendar; the task returns a bool flag and a string.
 */
using System;
using System.Threading.Tasks;

namespace AltaRo.Services.Interfaces
{
    public interface ICalendar
    {
        Task<(bool, string)> AddEventToCalendar(DateTime startDate, DateTime endDate, string title, string description, string location);
    }
}
