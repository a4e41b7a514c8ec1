using AltaRo.Interfaces;
using AltaRo.Models;
using Newtonsoft.Json;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using AltaRo.Services.Interfaces;
using ZXing.Net.Mobile.Forms;
using ZXing.Mobile;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;

namespace AltaRo
{
    public partial class PageWebView : ContentPage
    {
        /// <summary>
        /// Base address for onLogin; only the login constructor sets it, so it stays null after the
        /// link constructor.
        /// </summary>
        public string URL { get; set; }
        /// <summary>
        /// Appended to the start URL by onLogin; ValidarChave replaces it, and uid too, with the
        /// values from the stored key.
        /// </summary>
        public string auth { get; set; }
        public string uid { get; set; }

        /// <summary>
        /// The fields are set before InitializeComponent and onLogin because onLogin reads them and
        /// needs WebPage to exist; the status bar is then made black through a platform service.
        /// </summary>
        public PageWebView(string chaveMobile, int id)
        {
            URL = Settings.APP_URL_START;
            auth = chaveMobile;
            uid = id.ToString();

            InitializeComponent();
            onLogin();
            WebPage.Navigating += WebPage_Navigating;
            DependencyService.Get<IStatusBarStyleManager>().SetColoredStatusBar("#000000");
        }

        /// <summary>
        /// Because this handler is async void, the WebView reads e.Cancel when the handler reaches
        /// its first await, so every branch sets Cancel before awaiting anything.
        /// </summary>
        private async void WebPage_Navigating(object sender, WebNavigatingEventArgs e)
        {
            string link = e.Url;

            // YouTube links are cancelled on Android only; on other platforms the WebView opens
            // them itself.
            if (link.StartsWith("https://www.youtube.com", StringComparison.InvariantCultureIgnoreCase))
            {

                if (Device.RuntimePlatform == Device.Android)
                {
                    
                    e.Cancel = true;
                }
            }
            else if (link.StartsWith("whatsapp://", StringComparison.InvariantCultureIgnoreCase) ||
                     link.StartsWith("tel:", StringComparison.InvariantCultureIgnoreCase) ||
                     link.StartsWith("geo:", StringComparison.InvariantCultureIgnoreCase) ||
                     link.StartsWith("mailto:", StringComparison.InvariantCultureIgnoreCase))
            {
                e.Cancel = true;
                try
                {
                    if (await Launcher.CanOpenAsync(new Uri(e.Url)))
                        await Launcher.OpenAsync(new Uri(e.Url));
                    else
                        await Launcher.OpenAsync(new Uri(e.Url));
                }
                catch (Exception de) when (de.Message.StartsWith("No Activity found to handle Intent", StringComparison.InvariantCulture))
                {
                    // Only a launcher failure whose message starts with this text is caught and
                    // logged; other exceptions are not handled here.
                    Console.WriteLine(de);
                }
            }
            else if (link.StartsWith("ics://", StringComparison.InvariantCultureIgnoreCase))
            {
                // AddtoCalendarAsync runs synchronously until its first await, so Cancel is still
                // set before this handler returns.
                AddtoCalendarAsync(link);
                e.Cancel = true;
            }
            else if (link.StartsWith("pdf://", StringComparison.InvariantCultureIgnoreCase))
            {
                e.Cancel = true;
                lblLoadingText.Text = "Carregando....";
                popupLoadingView.IsVisible = true;
                link = link.Replace("pdf://", "https://");
                string nomeArquivo = link.Split('/').Last();
                DependencyService.Get<IFileManager>().DeviceOpenFile(link, nomeArquivo);
                popupLoadingView.IsVisible = false;
            }
            else if (link.StartsWith("app-qrcode://", StringComparison.InvariantCultureIgnoreCase))
            {
                // qrcodeOpen returns at its first await, the permission check, so Cancel is set in
                // time.
                qrcodeOpen();
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Opens a scanner only after camera permission is granted, and restricts it to QR codes.
        /// The scanner page gets a two-row grid that holds the default overlay and a cancel button.
        /// Torch toggle, cancel and scan result are all handled by lambdas on that page.
        /// </summary>
        private async void qrcodeOpen()
        {
            if (await CameraPermission())
            {
                var options = new MobileBarcodeScanningOptions
                {
                    AutoRotate = false,
                    UseFrontCameraIfAvailable = false,
                    TryHarder = true,
                    PossibleFormats = new System.Collections.Generic.List<ZXing.BarcodeFormat>
                    {
                            ZXing.BarcodeFormat.QR_CODE
                    }
                };

                var overlay = new ZXingDefaultOverlay
                {
                    TopText = "Aproxime o código QR na área de escaneamento",
                    BottomText = "Aguarde o processamento automático"
                };

                var buttonClose = new Button
                {
                    Text = "Cancelar",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Red,
                    TextColor = Color.White
                };

                var gridQrCode = new Grid();
                // The star row gives the overlay all remaining height, and the Auto row is only as
                // tall as the cancel button.
                gridQrCode.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                gridQrCode.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                gridQrCode.Children.Add(overlay, 0, 0);
                gridQrCode.Children.Add(buttonClose, 0, 1);

                var zxingScannerPage = new ZXingScannerPage(options, gridQrCode);

                overlay.FlashButtonClicked += (sender, e) =>
                {
                    zxingScannerPage.IsTorchOn = !zxingScannerPage.IsTorchOn;
                };

                buttonClose.Clicked += async (sender, e) =>
                {
                    await zxingScannerPage.Navigation.PopModalAsync();
                };
                
                zxingScannerPage.OnScanResult += async (result) =>
                {
                    // Scanning stops first so later frames raise no further results; the pop and
                    // the source change are sent to the main thread because they touch UI.
                    // Example: text "a b&c" is escaped to "a%20b%26c" in the key parameter.
                    zxingScannerPage.IsScanning = false;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Parar a leitura do QR Code
                        await zxingScannerPage.Navigation.PopModalAsync();

                        // Carregar o URL na WebView
                        WebPage.Source = $"{Settings.APP_URL}/handler/qrcode.ashx?key={Uri.EscapeDataString(result.Text)}";
                    });
                };
                
                // The scanner is pushed modally on the application's main page; the cancel button
                // and the scan result pop it from the scanner page's own navigation.
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(zxingScannerPage);
            }
            else
            {
                await DisplayAlert("Permissão da Câmera Necessária", "Por favor, habilite a permissão de câmera nas configurações do dispositivo para usar o leitor de QR Code.", "OK");
            }
        }

        /// <summary>
        /// Loads the given link directly. URL, uid and auth stay unset, and no Navigating handler
        /// is attached, so no scheme is intercepted.
        /// </summary>
        public PageWebView(string link)
        {
            InitializeComponent();
            WebPage.Source = link;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        public void onLogin()
        {
            // Example: uid "42" and auth "abc" give APP_URL_START + "?uid=42&auth=abc".
            WebPage.Source = URL + "?uid=" + uid + "&auth=" + auth;
        }
        public void OnNavigation()
        {
        }
        public void onNavigated()
        {
        }
        private void WebPage_Navigated(object sender, WebNavigatedEventArgs e)
        {
            // Turns off the long-press callout on the loaded document after a navigation
            // completes; the script result is not awaited.
            WebPage.EvaluateJavaScriptAsync("document.documentElement.style.webkitTouchCallout='none'");
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the hardware back press as handled, so back never leaves this
            // page.
            return true;
        }

        /// <summary>
        /// Takes the first stored key, copies its user id and mobile key into uid and auth, and
        /// posts the whole key as JSON to API_URL + "/Login". It returns true only for a success
        /// status. On an exception it shows the message in an alert and returns false.
        /// </summary>
        public async Task<bool> ValidarChave(string link)
        {
            var keyLogin = App.Database.GetChave();

            uid = keyLogin[0].Usuarioid.ToString();
            auth = keyLogin[0].ChaveMobile;

            var client = new HttpClient();
            var url = Settings.API_URL + "/Login";

            var json = JsonConvert.SerializeObject(keyLogin[0]);

            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            try
            {
                var response = client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")).Result;

                if (response.IsSuccessStatusCode)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                await DisplayAlert("Login", ex.Message, "ok");
                return false;
            }
        }

        public async Task AddtoCalendarAsync(string text)
        {
            text = Uri.UnescapeDataString(text.Replace("ics://", ""));
            EventCalendar eventCalendar = Newtonsoft.Json.JsonConvert.DeserializeObject<EventCalendar>(text);

            var result = await CalendarPermission();
            // The event is added only when permission is granted and the user answers "Sim" in the
            // dialog.
            if (result == true)
            {
                bool ret = await DisplayAlert("Deseja adicionar o evento na sua agenda?", eventCalendar.title + "\n" + eventCalendar.description, "Sim", "Não");
                if (ret == true)
                    DependencyService.Get<ICalendar>().AddEventToCalendar(eventCalendar.startDate, eventCalendar.endDate, eventCalendar.title, eventCalendar.description, eventCalendar.location);
            }
        }

        /// <summary>
        /// On Android the current status is checked first, and the user is asked only if it is not
        /// yet granted; the result of that request decides. iOS and every other platform return
        /// true without checking.
        /// </summary>
        public async Task<bool> CalendarPermission()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync<CalendarPermission>();

                if (status != PermissionStatus.Granted)
                {
                    var resultPermission = await CrossPermissions.Current.RequestPermissionAsync<CalendarPermission>();
                    if (resultPermission != PermissionStatus.Granted)
                        return false;
                    else
                        return true;
                }
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// Same flow as CalendarPermission, except that any exception during the check or the
        /// request is treated as denied.
        /// </summary>
        public async Task<bool> CameraPermission()
        {
            try
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    var status = await CrossPermissions.Current.CheckPermissionStatusAsync<CameraPermission>();
                    if (status != PermissionStatus.Granted)
                    {
                        var resultPermission = await CrossPermissions.Current.RequestPermissionAsync<CameraPermission>();
                        if (resultPermission != PermissionStatus.Granted)
                            return false;
                        else
                            return true;

                    }

                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

    }
}
