// Stand-in for the cloud web API (password-grant /token and the /api routes of NetworkConnect and IoTAuthService).
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SeldeNex;
using SeldeNex.App.Framework.Network;

namespace Cloud
{
    /// <summary>
    /// Answers in the shapes NetworkConnect reads: /token replies as OAuth JSON, the /api routes with
    /// the envelope {"Success","ErrorMessage",...}; a missing or unknown bearer token gets 401.
    /// </summary>
    public static class CloudServer
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds the stand-in on the given URL (e.g. http://127.0.0.1:0) and starts it; app.Urls
        /// then holds the bound address.
        /// </summary>
        public static WebApplication Start(string url)
        {
            var app = Build(new[] { "--urls", url });
            app.Start();
            return app;
        }

        private static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            var state = CloudState.Load();

            app.MapPost("/token", async context =>
            {
                var form = await context.Request.ReadFormAsync();
                object reply;
                int status = StatusCodes.Status400BadRequest;
                lock (state)
                {
                    var account = state.FindAccount(form["username"]);
                    var now = DateTime.UtcNow;
                    if (form["grant_type"] != "password" || account == null)
                    {
                        reply = new { error = "access_denied", error_description = "The user name or password is incorrect." };
                    }
                    else if (account.LockoutEndUtc > now)
                    {
                        reply = Lockout(account);
                    }
                    else if (account.Password != form["password"])
                    {
                        account.FailedTries++;
                        if (account.FailedTries >= state.LockoutTries)
                        {
                            account.FailedTries = 0;
                            account.LockoutEndUtc = now.AddMinutes(state.LockoutMinutes);
                            reply = Lockout(account);
                        }
                        else
                        {
                            reply = new { error = "access_denied", error_description = "The user name or password is incorrect." };
                        }
                    }
                    else
                    {
                        account.FailedTries = 0;
                        reply = new { access_token = state.IssueToken(account), token_type = "bearer" };
                        status = StatusCodes.Status200OK;
                    }
                }
                await Reply(context, reply, status);
            });

            MapApi(app, state, "GET", "/api/users/type", (context, body, account) =>
                new { Success = true, ErrorMessage = (string)null, QuanotiaUserType = account.Role, account.IsElectricalCertified });

            MapApi(app, state, "GET", "/api/products", (context, body, account) =>
                new { Success = true, ErrorMessage = (string)null, ProductsInfo = account.Devices.Select(sn => new NetworkConnect.ProductApiDto { SerialNumber = sn }).ToList() });

            MapDevice(app, state, "GET", "systemstatus", (body, account, device) =>
                new { Success = true, ErrorMessage = (string)null, SystemStatus = device.State.Status(device.ElectricalConfiguration, device.DeviceConfiguration) });

            MapDevice(app, state, "GET", "iothubkey", (body, account, device) =>
                new { Success = true, ErrorMessage = (string)null, ProductIoTHubInfoDTO = new NetworkConnect.LeiaIoTHubInfoDTO { HostName = device.IoTHubHostName, IotHubPrimaryKey = device.IoTHubPrimaryKey } });

            MapDevice(app, state, "GET", "devicecontrol", (body, account, device) =>
                new { Success = true, ErrorMessage = (string)null, ProductDeviceControlInfo = new NetworkConnect.ProductDeviceControlApiDTO { ProductDeviceControlInfo = device.DeviceConfiguration } });

            MapDevice(app, state, "PUT", "devicecontrol", (body, account, device) =>
            {
                var configuration = body?["DeviceControlVM"]?.ToObject<DeviceConfiguration>();
                if (configuration == null)
                    return Failure("DeviceControlVM is missing.");
                device.DeviceConfiguration = configuration;
                return new { Success = true, ErrorMessage = (string)null };
            });

            MapDevice(app, state, "GET", "electricalconfiguration", (body, account, device) =>
                new { Success = true, ErrorMessage = (string)null, ElectricalConfigurationInfo = new { IsReadOnly = !account.IsElectricalCertified, ElectricalConfiguration = device.ElectricalConfiguration } });

            MapDevice(app, state, "PUT", "electricalconfiguration", (body, account, device) =>
            {
                if (!account.IsElectricalCertified)
                    return Failure("Only an electrically certified installer can change the electrical configuration.");
                var configuration = body?["ElectricalConfigurationVM"]?.ToObject<InstallerSettings>();
                if (configuration == null)
                    return Failure("ElectricalConfigurationVM is missing.");
                device.ElectricalConfiguration = configuration;
                return new { Success = true, ErrorMessage = (string)null };
            });

            MapDevice(app, state, "POST", "resetpin", (body, account, device) =>
            {
                if ((string)body?["value"] != device.SerialNumber)
                    return Failure("The serial number in the request does not match.");
                if (device.PinResetTriesLeft <= 0)
                    return Failure("No PIN reset tries are left for this product.");
                device.PinResetTriesLeft--;
                return new { Success = true, ErrorMessage = (string)null };
            });

            return app;
        }

        private static object Lockout(CloudState.Account account)
        {
            // The unlock time goes out in UTC without a zone, as NetworkConnect subtracts UtcNow from it.
            return new { error = "account_lockout", error_description = account.LockoutEndUtc.ToString("yyyy-MM-dd HH:mm:ss") };
        }

        private static object Failure(string message)
        {
            return new { Success = false, ErrorMessage = message };
        }

        /// <summary>
        /// Maps a route that needs a bearer token this cloud issued; others get 401.
        /// </summary>
        private static void MapApi(WebApplication app, CloudState state, string method, string pattern, Func<HttpContext, JObject, CloudState.Account, object> answer)
        {
            app.MapMethods(pattern, new[] { method }, async context =>
            {
                JObject body = null;
                if (method != "GET")
                {
                    string text = await new System.IO.StreamReader(context.Request.Body).ReadToEndAsync();
                    // Dates stay text, so a configuration's date strings come back as they were sent.
                    try { body = JsonConvert.DeserializeObject<JObject>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }); } catch (JsonException) { }
                }
                string header = context.Request.Headers.Authorization;
                string token = header != null && header.StartsWith("Bearer ") ? header.Substring("Bearer ".Length) : null;
                object reply = null;
                lock (state)
                {
                    var account = state.AccountOfToken(token);
                    if (account != null)
                        reply = answer(context, body, account);
                }
                if (reply == null)
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                else
                    await Reply(context, reply, StatusCodes.Status200OK);
            });
        }

        /// <summary>
        /// Maps /api/products/{sn}/ACTION; a product the account does not hold gets Success false.
        /// </summary>
        private static void MapDevice(WebApplication app, CloudState state, string method, string action, Func<JObject, CloudState.Account, CloudState.Device, object> answer)
        {
            MapApi(app, state, method, "/api/products/{sn}/" + action, (context, body, account) =>
            {
                var device = state.DeviceOf(account, (string)context.Request.RouteValues["sn"]);
                if (device == null)
                    return Failure("The product is not registered to this account.");
                return answer(body, account, device);
            });
        }

        private static Task Reply(HttpContext context, object reply, int status)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            return context.Response.WriteAsync(JsonConvert.SerializeObject(reply));
        }
    }
}
