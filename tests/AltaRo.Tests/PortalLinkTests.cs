using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AltaRo.Droid;
using AltaRo.Models;
using Newtonsoft.Json;
using Plugin.Permissions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.Net.Mobile.Forms;

namespace AltaRo.Tests
{
    [Collection("app")]
    public class PortalLinkTests
    {
        readonly ServerFixture server;
        readonly MainActivity activity;
        readonly PageWebView portal;

        public PortalLinkTests(ServerFixture server)
        {
            this.server = server;
            activity = Screen.Start(Screen.SignInElsewhere("11144477735", "senha123"));
            portal = Screen.WaitFor<PageWebView>();
        }

        bool Navigate(string url)
        {
            var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
            portal.FindByName<WebView>("WebPage").SendNavigating(args);
            return args.Cancel;
        }

        [Fact]
        public void NavigatedRunsItsScriptOncePerPage()
        {
            var webView = portal.FindByName<WebView>("WebPage");
            var scripts = 0;
            // Each evaluation request returns the running count, so a second script run for the
            // same page would leave the count at 2.
            webView.EvaluateJavaScriptRequested += script => Task.FromResult((++scripts).ToString());
            webView.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, webView.Source, Phone.Address(portal), WebNavigationResult.Success));
            Assert.Equal(1, scripts);
        }

        [Fact]
        public void YouTubeIsBlockedAndDeviceLinksGoToTheDevice()
        {
            // A YouTube address is cancelled, while a plain portal address is left to load in the
            // view.
            Assert.True(Navigate("https://www.youtube.com/watch?v=abc"));
            Assert.False(Navigate("https://portal.example/noticias"));
            foreach (var link in new[] { "whatsapp://send?phone=5511999990000", "tel:+5511999990000", "geo:-23.55,-46.63", "mailto:contato@example.com" })
            {
                Assert.True(Navigate(link));
                // The link is compared as new Uri(link).ToString() because the launcher stores the
                // Uri's string form rather than the raw text. The test polls because the app opens
                // the link only after CanOpenAsync has yielded.
                Phone.WaitFor(() => Launcher.Opened.Contains(new Uri(link).ToString()), opened => opened);
            }
        }

        [Fact]
        public void CalendarLinkAddsEventOnlyWithPermissionAndYes()
        {
            var linhas = Android.App.Application.Context.ContentResolver.Rows;
            var inicio = new DateTime(2027, 3, 10, 9, 0, 0);
            string Link(string title) => "ics://" + Uri.EscapeDataString(JsonConvert.SerializeObject(
                new EventCalendar { title = title, description = "Pauta", location = "Sala 2", startDate = inicio, endDate = inicio.AddHours(1) }));

            CrossPermissions.Current.UserDenies = true;
            // With the permission refused, the link is still cancelled but no confirmation alert
            // is shown.
            Assert.True(Navigate(Link("Negado")));
            Assert.Empty(activity.Alerts);

            CrossPermissions.Current.UserDenies = false;
            Navigate(Link("Recusado"));
            // Once the permission is granted, each link asks first. Answering No keeps Recusado
            // out of the calendar.
            Assert.Equal("Deseja adicionar o evento na sua agenda?", Screen.Answer(activity, false).Title);
            Navigate(Link("Reunião"));
            Screen.Answer(activity, true);

            var evento = Phone.WaitFor(() => linhas.LastOrDefault(), l => l != null && (string)l["title"] == "Reunião");
            // The times are compared as Unix milliseconds of the local wall-clock time, since a
            // DateTimeOffset built from this unspecified-kind DateTime takes the machine's offset.
            Assert.Equal(new DateTimeOffset(inicio).ToUnixTimeMilliseconds(), evento["dtstart"]);
            Assert.Equal(new DateTimeOffset(inicio.AddHours(1)).ToUnixTimeMilliseconds(), evento["dtend"]);
            Assert.DoesNotContain(linhas, l => (string)l["title"] == "Negado" || (string)l["title"] == "Recusado");
        }

        [Fact]
        public void PdfLinkDownloadsTheFileAndOpensIt()
        {
            var arquivo = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "sample.pdf");
            // Deleting the file first makes the byte comparison below prove a fresh download.
            File.Delete(arquivo);

            Assert.True(Navigate(server.Url.Replace("https://", "pdf://") + "/demoapi/files/sample.pdf"));

            // This is checked right after Navigate returns, with no wait, so the download and the
            // open must already have finished by then.
            Assert.Contains(arquivo, Launcher.Opened);
            Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "files", "sample.pdf")), File.ReadAllBytes(arquivo));
        }

        [Fact]
        public void QrCodeLinkScansTheCodeAndLoadsItsHandler()
        {
            CrossPermissions.Current.UserDenies = true;
            Assert.True(Navigate("app-qrcode://ler"));
            // Without camera permission the app shows this alert and opens no scanner.
            Assert.Equal("Permissão da Câmera Necessária", Screen.Answer(activity, true).Title);

            CrossPermissions.Current.UserDenies = false;
            Assert.True(Navigate("app-qrcode://ler"));
            var scanner = (ZXingScannerPage)Phone.WaitFor(() => portal.Navigation.ModalStack.LastOrDefault(), p => p != null);
            // The code is drawn as 240 by 240 pixel data and handed to the scanner as one camera
            // frame.
            var frame = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 240, Height = 240 } }.Write("PED-4821");
            scanner.Frame(frame.Pixels, frame.Width, frame.Height);

            // The decoded text becomes the key of the QR handler URL. The scanner page is then
            // closed, and it has stopped scanning.
            Phone.WaitFor(() => Phone.Address(portal), a => a == Settings.APP_URL + "/handler/qrcode.ashx?key=PED-4821");
            Assert.Empty(portal.Navigation.ModalStack);
            Assert.False(scanner.IsScanning);
        }
    }
}
