/*
 * Login page that checks a CPF and password, posts them as JSON to the login endpoint, saves the
 * returned user and opens a web view page for that user. The constructor and OnAppearing make the
 * page itself fully transparent while FrameExterno keeps a 60% black backdrop, and on iOS the page
 * is presented over full screen. Login_Clicked wipes the local database and web view data,
 * validates the fields with IsCpf, then calls LoginApi. LoginApi stores the user, sets
 * GlobalInfo.Logado, syncs the push token and replaces the application's MainPage.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Newtonsoft.Json;
using AltaRo.Models;
using AltaRo.Interfaces;
using AltaRo.Services;

namespace AltaRo
{
    public partial class PageLogin : Xamarin.Forms.ContentPage
    {
        public PageLogin()
        {
            InitializeComponent();
            Xamarin.Forms.DependencyService.Get<IKeyboardManager>().KeyboardManager();
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetModalPresentationStyle(Xamarin.Forms.PlatformConfiguration.iOSSpecific.UIModalPresentationStyle.OverFullScreen);
          
            FrameExterno.BackgroundColor = new Xamarin.Forms.Color(0, 0, 0, 0.6);

            this.BackgroundColor = new Xamarin.Forms.Color(0,0,0,0);
          
        }



        protected override void OnAppearing()
        {
            this.BackgroundColor = new Xamarin.Forms.Color(0,0,0,0);

            FrameExterno.BackgroundColor = new Xamarin.Forms.Color(0, 0, 0, 0.6);
            base.OnAppearing();
        }


        /// <summary>
        /// The database and web view data are cleared on every tap, before the network check and
        /// the field validation. A failed connection and invalid input both show the same "Dados
        /// Inválidos" alert.
        /// </summary>
        private void Login_Clicked(object sender, EventArgs e)
        {
            try
            {
                var network = Connectivity.NetworkAccess;

                App.Database.DestruirDB();
                Xamarin.Forms.DependencyService.Get<IWebviewManager>().Clear();
                if (network == NetworkAccess.Internet)
                {
                    Login.IsEnabled = false;
                    bool validador = true;
                    if (Usuario.Text == null || Usuario.Text == "" || !IsCpf(Usuario.Text))
                    {
                        validador = false;
                    }

                    if (Senha.Text == null || Senha.Text == "")
                    {
                        validador = false;
                    }

                    if (validador)
                    {                     
                        // LoginApi is async void, so this call returns at its first await and the
                        // button is re-enabled without waiting for the login result. Errors thrown
                        // after that point go to LoginApi's own catch, not the one below.
                        LoginApi();                       
                    }
                    else
                    {
                        DisplayAlert("Login", "Dados Inválidos", "ok");
                    }
                    Login.IsEnabled = true;
                }
                else
                {
                    DisplayAlert("Login", "Dados Inválidos", "ok");
                }
            }
            catch (Exception es)
            {
                DisplayAlert("Login", es.Message, "ok");
                Login.IsEnabled = true;
            }

        }


        public async void LoginApi()
        {
            Usuario login = new Usuario();
            login.Senha = Senha.Text;
            // The API receives the CPF as bare digits: "111.444.777-35" is sent as "11144477735".
            // Both push token fields go out as empty strings.
            login.Cpf = Usuario.Text?.Replace(".", "").Replace("-", "");
            login.tokenPush = "";
            login.plataformaToken = "";

            HttpClient client = new HttpClient();
            var uri = new Uri(Settings.API_URL + "/Login");
            var json = JsonConvert.SerializeObject(login);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            try
            {
                // The POST is waited on synchronously through Result. A non-success status shows
                // the response body as the alert text.
                HttpResponseMessage retorno = client.PostAsync(uri, new StringContent(json, Encoding.UTF8, "application/json")).Result;
                if (retorno.IsSuccessStatusCode)
                {
                    Usuario user = JsonConvert.DeserializeObject<Usuario>(await retorno.Content.ReadAsStringAsync());
                    App.Database.SaveChave(user);
                    GlobalInfo.Logado = true;

                    // When GlobalInfo.NovoToken is set, the stored platform token is sent and the
                    // flag is cleared so it is not sent again. Otherwise the existing token is
                    // only validated.
                    if (GlobalInfo.NovoToken)
                    {
                        TokenPush.AtualizarToken(new Token() { plataforma = GlobalInfo.Plataforma, token = GlobalInfo.Token });
                        GlobalInfo.NovoToken = false;
                    }
                    else
                    {
                        TokenPush.ValidarToken();
                    }
                   
                    Xamarin.Forms.Application.Current.MainPage = new PageWebView(user.ChaveMobile, user.Usuarioid);

                    
                }
                else
                {
                    string resposta = await retorno.Content.ReadAsStringAsync();
                    await DisplayAlert("Login", resposta, "ok");
                }
            }
            catch (Exception es)
            {
                await DisplayAlert("Login", es.Message, "ok");
            }

        }

        /// <summary>
        /// Returning true consumes the hardware back button, so the user cannot leave the login
        /// page that way.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }



        /// <summary>
        /// Accepts digits with optional dots and dashes, which must reduce to exactly 11
        /// characters. Any other character makes int.Parse throw a FormatException instead of
        /// returning false.
        /// </summary>
        public static bool IsCpf(string vrCPF)
        {
            if (vrCPF == null || vrCPF == "")
            {
                return false;
            }
            string valor = vrCPF.Replace(".", "");
            valor = valor.Replace("-", "");

            if (valor.Length != 11)
            {
                return false;
            }

            bool igual = true;

            for (int i = 1; i < 11 && igual; i++)
            {
                if (valor[i] != valor[0])
                {
                    igual = false;
                }
            }
            // A number made of one repeated digit passes the checksum, so it is rejected here
            // along with one specific sequence.
            if (igual || valor == "12345678909")
            {
                return false;
            }
            int[] numeros = new int[11];
            for (int i = 0; i < 11; i++)
            {
                numeros[i] = int.Parse(valor[i].ToString());
            }


            int soma = 0;
            // First check digit: the first nine digits are weighted 10 down to 2. For 111444777
            // the sum is 162, and 162 % 11 = 8, so the digit must be 11 - 8 = 3. A remainder of 0
            // or 1 requires the digit 0.
            for (int i = 0; i < 9; i++)
            {
                soma += (10 - i) * numeros[i];
            }

            int resultado = soma % 11;

            if (resultado == 1 || resultado == 0)
            {
                if (numeros[9] != 0)
                {
                    return false;
                }
            }
            else if (numeros[9] != 11 - resultado)
            {
                return false;
            }

            soma = 0;
            // Second check digit: the first ten digits are weighted 11 down to 2. For 1114447773
            // the sum is 204, and 204 % 11 = 6, so the last digit must be 5.
            for (int i = 0; i < 10; i++)
            {
                soma += (11 - i) * numeros[i];
            }

            resultado = soma % 11;

            if (resultado == 1 || resultado == 0)
            {
                if (numeros[10] != 0)
                {
                    return false;
                }
            }
            else if (numeros[10] != 11 - resultado)
            {
                return false;
            }

            return true;


        }


        public void SendErro(string erro)
        {
        }

    }
}
