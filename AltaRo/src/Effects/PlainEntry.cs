/*
 * Sends an Entry to the platform effect registered as PlainEntryGroup.PlainEntryEffect.
 */
using Xamarin.Forms;

namespace AltaRo.Effects
{
    public class PlainEntry : RoutingEffect

    {
        public PlainEntry() : base("PlainEntryGroup.PlainEntryEffect") { }
    }

   
}
