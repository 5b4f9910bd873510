/*
 * Models a JSON response that carries an IoT hub host name and primary key, with a success flag
 * and a message read from the "ErrorMessage" field.
 */
namespace Mobile.Services.Identity
{

    public class IoTConnectionInfoResponse
    {
        public bool Success { get; set; }
        [Newtonsoft.Json.JsonProperty("ErrorMessage")]
        public string Message { get; set; }
        public IoTConnectionInfo ProductIoTHubInfoDTO { get; set; }
    }

    public class IoTConnectionInfo
    {
        public string HostName { get; set; }

        public string IotHubPrimaryKey { get; set; }
    }
}
