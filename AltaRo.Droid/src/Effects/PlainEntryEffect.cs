/*
 * Registers an Android effect, exported as PlainEntryGroup.PlainEntryEffect, that removes the
 * native control's background when attached; detaching does not restore it.
 */
using AltaRo.Droid.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("PlainEntryGroup")]
[assembly: ExportEffect(typeof(PlainEntryEffect), "PlainEntryEffect")]
namespace AltaRo.Droid.Effects
{
    public class PlainEntryEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            Control.Background = null;
        }

        protected override void OnDetached()
        {
        }
    }
}
