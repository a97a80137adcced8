/*
 * Fetches the current group's package from the events backend and hands it out through
 * MessagingCenter. Each call builds a fresh HttpClient, requests ConfigStore.ApiUrl, parses the
 * JSON body into a Package and narrows it to ConfigStore.CurrentGroupId through PackageService
 * before sending it as "getPackageFromApi". Failures go out as a "MsgAlert" GenericMessage and are
 * reported to App Center. ConfigStore.ApiUrl must be set before the call; ConfigStore.LoadData
 * does this.
 */
using Almero.Mobile.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Almero.Mobile.Services
{
    public class Backend
    {
        /// <summary>
        /// Replaced on every getPackageFromApi call by RefreshHTTPClient, so it is null until the
        /// first fetch.
        /// </summary>
        private HttpClient client;
        
        public Backend()
        {            
        }

        public async Task getPackageFromApi()
        {
            RefreshHTTPClient();
            // Formatting with an empty argument turns any {0} in ApiUrl into nothing; a URL with
            // no placeholder passes through unchanged.
            var url = new Uri(string.Format(ConfigStore.ApiUrl, string.Empty));
            try
            {
                var response = await client.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    var package = Package.FromJson(await response.Content.ReadAsStringAsync());
                    // Filtering stores the package in ConfigStore and replaces its Events, so
                    // subscribers receive only the current group's events.
                    PackageService.FilterByGroupId(ConfigStore.CurrentGroupId, package);
                    MessagingCenter.Send(this, "getPackageFromApi", package);
                }
                else
                {
                    // A non-success status sends no message to subscribers; it is only written to
                    // the console.
                    System.Console.WriteLine(response.ToString());
                }
            }
            catch (HttpRequestException e)
            {
                GenericMessage msg = new GenericMessage();
                msg.Type = GenericMessageType.Exception;
                msg.Description = "Error connecting to the internet";
                msg.RawDescription = e.ToString();
                System.Console.WriteLine(e.ToString());
                MessagingCenter.Send(this, "MsgAlert", msg);
                var properties = new Dictionary<string, string>{
                    {"Module", "Backend.cs"},
                    {"Method", "getPackageFromApi"}
                };
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e, properties);
            }
            catch (Exception e)
            {
                GenericMessage msg = new GenericMessage();
                msg.Type = GenericMessageType.Exception;
                msg.Description = "Error connecting to the internet";
                msg.RawDescription = e.ToString();
                System.Console.WriteLine(e.ToString());
                MessagingCenter.Send(this, "MsgAlert", msg);
                var properties = new Dictionary<string, string>{
                    {"Module", "Backend.cs"},
                    {"Method", "getPackageFromApi"}
                };
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e, properties);
                // Any other exception is rethrown after the same alert and report, which stops
                // ConfigStore.LoadData before the theme loads.
                throw;
            }
        }

        private void RefreshHTTPClient()
        {
            var handler = new HttpClientHandler()
            {
                ServerCertificateCustomValidationCallback = (message, cert, chain, errors) =>
                {
                    // A request counts as local only when its URI is a loopback address.
                    bool isLocalRequest = message?.RequestUri != null && message.RequestUri.IsLoopback;
                    bool isDevCert = isLocalRequest && cert != null && cert.Issuer.Equals("CN=localhost");
                    // A certificate is accepted if it has no policy errors, or if the request is
                    // local and its issuer is exactly "CN=localhost", whatever errors it has.
                    return isDevCert || errors == System.Net.Security.SslPolicyErrors.None;
                }
            };

            client = new HttpClient(handler);
            // Timeout of 45 seconds.
            client.Timeout = new TimeSpan(0, 0, 45);
            // Response bodies are buffered up to 256000 bytes; a larger body makes the request
            // fail.
            client.MaxResponseContentBufferSize = 256000;
        }

    }
}
