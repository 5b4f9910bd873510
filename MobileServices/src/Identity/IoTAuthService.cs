/*
 * Fetches a device's cloud connection details and signs the user in against the web API, turning
 * HTTP and API failures into typed exceptions that carry retry hints. GetIoTConnectionInfo wraps
 * an async bearer-token GET in an observable. Sign-in runs in order: RefreshApiTokenAsync gets a
 * token through a password-grant post, stores it and the username in ConfigData.Instance, asks the
 * shared NetworkConnect layer whether the user is electrically certified, sets the user type, and
 * then writes the config to disk. ConfigData.Instance and NetworkConnect's static fields are state
 * shared with the rest of the app.
 */
namespace Mobile.Services.Identity
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Reactive;
    using System.Reactive.Linq;
    using System.Reactive.Threading.Tasks;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.AppCenter.Crashes;
    using Newtonsoft.Json;
    using ObviVex.App.Exceptions;
    using SeldeNex.App.AppData;
    using SeldeNex.App.Framework.IO;
    using SeldeNex.App.Framework.Network;
    using static SeldeNex.App.Framework.Network.NetworkConnect;

    /// <summary>
    /// Gets the device's cloud connection details and signs the user in against the web API.
    /// </summary>
    public class IoTAuthService : IIoTAuthService
    {
        /// <summary>
        /// Checked before each connection-info request, alongside the stored token.
        /// </summary>
        private readonly IIdentityProvider identityProvider;

        public IoTAuthService(IIdentityProvider identityProvider)
        {
            this.identityProvider = identityProvider ?? throw new ArgumentNullException(nameof(identityProvider));
        }

        /// <summary>
        /// FromAsync starts a new request for each subscription, so the token is read when someone
        /// subscribes. The cancellation token is cancelled when that subscription is disposed.
        /// </summary>
        public IObservable<IoTConnectionInfo> GetIoTConnectionInfo(string serialNumber)
            => Observable.FromAsync(ct => GetIoTConnectionInfoAsync(NetworkConnect.s_web_api_root, serialNumber, ConfigData.Instance.WebAPIToken, ct));

        async Task<IoTConnectionInfo> GetIoTConnectionInfoAsync(string apiHost, string serialNumber, string webApiToken, CancellationToken ct)
        {
            // Both the token and the logged-in flag must be set before any request is made.
            if (string.IsNullOrEmpty(webApiToken))
                throw new AuthTokenExpiryException("Session expired login to continue.");
            if (!this.identityProvider.IsLoggedIn)
                throw new AuthTokenExpiryException("Session expired login to continue.");

            // A new client is created for each call and disposed when the call ends.
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Authorization", $"Bearer {webApiToken}");

                HttpResponseMessage response = null;

                try
                {
                    // A null response is never reached below, since any failure here is rethrown.
                    response = await client.GetAsync($"{apiHost}/api/products/{serialNumber}/iothubkey", ct);
                }
                catch (Exception ex)
                {
                    // Any caught exception here is likely network related for now so just calling it check your network
                    throw new UserFriendlyException("Check Internet", ex)
                    {
                        Description = "Ensure you have a reliable internet connection.",
                        ShouldRetryAction = true,
                    };
                }

                // The branches are checked in order: success, 401, the 404/503/500 group, 408,
                // then everything else. Every non-success branch throws, so the method only
                // returns from a success response whose body reports Success.
                if (response.IsSuccessStatusCode)
                {
                    var readAsStringAsync = await response.Content.ReadAsStringAsync();
                    IoTConnectionInfoResponse iotConnectionInfo = JsonConvert.DeserializeObject<IoTConnectionInfoResponse>(readAsStringAsync);

                    // A success status can still carry an API-level failure in the body.
                    if (iotConnectionInfo.Success)
                    {
                        return iotConnectionInfo.ProductIoTHubInfoDTO;
                    }
                    else
                    {
                        // The message comes from the body's "ErrorMessage" field, mapped onto
                        // Message.
                        throw new UserFriendlyException($"API Error: {iotConnectionInfo.Message}")
                        {
                            ShouldRetryAction = true,
                        };
                    }
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // A 401 raises the same exception as a missing token or a logged-out state, so
                    // callers need one handler to prompt a new login.
                    throw new AuthTokenExpiryException("Session expired login to continue.");
                }
                else if ((response.StatusCode == HttpStatusCode.NotFound)
                         || (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                         || (response.StatusCode == HttpStatusCode.InternalServerError))
                {
                    // SupportDescription shows the enum name, so a 404 gives "Server Error:
                    // StatusCode = NotFound".
                    throw new UserFriendlyException($"Server Error: {response.ReasonPhrase}")
                    {
                        ShouldRetryAction = true, SupportDescription = $"Server Error: StatusCode = {response.StatusCode}", 
                    };
                }
                else if (response.StatusCode == HttpStatusCode.RequestTimeout)
                {
                    throw new UserFriendlyException("Server Error: Request timed out.")
                    {
                        ShouldRetryAction = true,
                    };
                }
                else
                {
                    // Any other status, such as 400 or 403, ends up here.
                    throw new UserFriendlyException("Unknown Network error, try again.")
                    {
                        ShouldRetryAction = true,
                    };
                }
            }
        }

        /// <summary>
        /// Exchanges username and password for a bearer token with a password-grant form post.
        /// </summary>
        public static async Task<string> GetApiTokenAsync(string username, string password, CancellationToken cts)
        {
            using (var httpClient = new HttpClient())
            {
                // These are the three form fields of a password grant, sent URL-encoded.
                var content = new FormUrlEncodedContent(new Dictionary<string, string> { { "grant_type", "password" }, { "username", username }, { "password", password } });

                HttpResponseMessage response = null;

                try
                {
                     // The token endpoint is read from a static NetworkConnect field, not passed
                     // in.
                     response = await httpClient.PostAsync(NetworkConnect.s_web_api_token_url, content, cts);
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is WebException || ex is InvalidOperationException)
                {
                    // The catch filter passes only these three exception types through here.
                    // Cancellation and other exceptions propagate unchanged.
                    throw new UserFriendlyException("Check Internet", ex)
                    {
                        ShouldRetryAction = true,
                    };
                }
                // Other non-success codes fall through so the error body can be read below.
                if ((response.StatusCode == HttpStatusCode.NotFound)
                    || (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                    || (response.StatusCode == HttpStatusCode.InternalServerError))
                {
                    throw new UserFriendlyException("Server Error, try again")
                    {
                        ShouldRetryAction = true,
                        SupportDescription = $"Server Error: StatusCode = {response.StatusCode}"
                    };
                }
                else if (response.StatusCode == HttpStatusCode.RequestTimeout)
                {
                    throw new UserFriendlyException("Server request timed out")
                    {
                        ShouldRetryAction = true,
                    };
                }

                // Reached for 2xx responses and for any status not caught above, such as 400 or
                // 401. Whether a token or an error field is present decides the outcome.
                var tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(await response.Content.ReadAsStringAsync());

                if (tokenResponse.error != null)
                {
                    // Both error codes are reported to the user as wrong credentials.
                    if ((tokenResponse.error == "access_denied") || (tokenResponse.error == "invalid_client"))
                    {
                        // The credentials are handed to the exception, so whoever catches it can
                        // see what was entered.
                        throw new InvalidLoginCredentialException(
                            username,
                            password,
                            "Incorrect email and/or password.");
                    }
                    else if (tokenResponse.error == "account_lockout")
                    {
                        // TryParse overwrites this value whether or not it succeeds. The static
                        // field is assigned only when parsing works.
                        var errorDescriptionAsDate = DateTime.UtcNow;

                        if (DateTime.TryParse(tokenResponse.error_description, out errorDescriptionAsDate))
                        {
                            // Only the minutes component is used, plus one; 1 hour 5 minutes left
                            // gives 6. If parsing fails, the previous value is shown.
                            NetworkConnect.s_int_current_lockout_min_left = (errorDescriptionAsDate - DateTime.UtcNow).Minutes + 1;
                        }
                        
                        throw new UserFriendlyException("Account Lockout")
                        {
                            ShouldRetryAction = true,
                            Description = $"Account Locked Out: Try again in {NetworkConnect.s_int_current_lockout_min_left} minutes"
                        };  
                    }
                    else
                    {
                        // Of the UserFriendlyException throws in this method, this one alone does
                        // not set ShouldRetryAction.
                        throw new UserFriendlyException("Unknown Server Error")
                        {
                            SupportDescription = "Unknown Api Token Response"
                        };
                    }
                }
                else
                {
                    // Returned only when the response has no error field.
                    return tokenResponse.access_token;
                }

            }
        }

        /// <summary>
        /// Asks the web API for the user's record; a missing response or user type counts as a
        /// network failure.
        /// </summary>
        public async Task<bool> IsUserElectricallyCertified()
        {
            // Sends a GET_ROLE request with an empty request object through the shared network
            // layer.
            var roleResponse = await NetworkConnect.ContactWebAPI(SeldeNex.App.Framework.Network.NetworkConnect.APIType.GET_ROLE, new WebAPIRequest());

            if (roleResponse == null || roleResponse.QuanotiaUserType == null)
            {
                // A plain Exception, not a UserFriendlyException, so callers that catch only the
                // friendly type will not catch this.
                throw new Exception("Network connection error");
            }

            return roleResponse.IsElectricalCertified;
        }

        /// <summary>
        /// Order matters: the token and username are stored before the certification call, which
        /// goes through the shared network layer, then the user type is set and config saved.
        /// </summary>
        public async Task<string> RefreshApiTokenAsync(string username, string password, CancellationToken ct)
        {
            var token = await GetApiTokenAsync(username, password, ct);
            ConfigData.Instance.WebAPIToken = token;
            ConfigData.Instance.CloudUsername = username;
            // If this call throws, the token and username are already set in memory but the config
            // is not yet written to disk.
            var isElectricallyQualified = await IsUserElectricallyCertified();
            // A certified user becomes INSTALLER and anyone else becomes HOMEOWNER.
            ConfigData.SetUserAsLoggedIn(isElectricallyQualified ? ConfigData.UserTypes.INSTALLER : ConfigData.UserTypes.HOMEOWNER);
            // Writes the whole updated config as JSON to the LAST_KNOWN file, after the token,
            // username and user type are all set.
            FileHandler.WriteToFile(FileHandler.FileType.LAST_KNOWN, ConfigData.Instance.SerializeToJson());
            return token;
        }
    }
}
