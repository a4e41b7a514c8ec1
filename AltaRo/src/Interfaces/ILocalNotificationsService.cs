/*
 * Platform contract for local notifications: showing one with key-value data, and handling one
 * that arrives.
 */
using System.Collections.Generic;

namespace AltaRo.Interfaces
{
    public interface ILocalNotificationsService
    {
        void ShowNotification(string title, string message, IDictionary<string, string> data);
        void ReceiveNotification(string title, string message);
    }
}
