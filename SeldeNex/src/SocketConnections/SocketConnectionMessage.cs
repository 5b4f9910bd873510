/*
 * Carries a command and its optional payloads between socket clients and servers, turning a
 * message into encrypted UTF-8 bytes and back again. Serialize goes from JSON to
 * CryptographyHandler.Encrypt to UTF-8 bytes. Deserialize runs the same steps in reverse, so both
 * ends must encrypt the same way. Both methods catch every exception, report it to
 * LowLevelExceptionHandler, and return a fallback instead of throwing.
 */
using Newtonsoft.Json;
using SeldeNex.App.Status;
using System;
using System.Text;

namespace SeldeNex.SocketConnections
{
    /// <summary>
    /// This message represent the message passed from clients to servers back and forth
    /// </summary>
    public class SocketConnectionMessage
    {
        /// <summary>
        /// Deserialize the message
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static SocketConnectionMessage Deserialize(byte[] data)
        {
            // Any failure ends in the catch below, including null data, a decryption error or
            // malformed JSON.
            try
            {
                string msg = Encoding.UTF8.GetString(data);
                msg = CryptographyHandler.Decrypt(msg);
                return JsonConvert.DeserializeObject<SocketConnectionMessage>(msg);
            }
            catch (Exception ex)
            {
                App.LowLevelExceptionHandler.HandleException(ex, "Deserialize", "SocketConnectionMessage", "SocketConnections");
                // On failure callers get a NotValid message rather than null, so they can branch
                // on CMD. A decrypted JSON literal null would still come back as null.
                return new SocketConnectionMessage() { CMD = SocketConnectionCMD.NotValid };
            }
        }

        /// <summary>
        /// Serialize the message
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static byte[] Serialize(SocketConnectionMessage message)
        {
            try
            {
                // Ignoring nulls sends only the payload properties that were set. On receipt, the
                // omitted ones keep their null initialisers.
                string msg = JsonConvert.SerializeObject(message, Formatting.None,
                    new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                msg = CryptographyHandler.Encrypt(msg);
                return Encoding.UTF8.GetBytes(msg);
            }
            catch (Exception ex)
            {
                App.LowLevelExceptionHandler.HandleException(ex, "Serialize", "SocketConnectionMessage", "SocketConnections");
                // Unlike Deserialize, a failure here yields null, so senders must check the result
                // before writing it.
                return null;
            }
        }

        /// <summary>
        /// Because NotValid is the default, a decoded message lacking a CMD field also reads as
        /// NotValid.
        /// </summary>
        public SocketConnectionCMD CMD { get; set; } = SocketConnectionCMD.NotValid;
        public SystemStatus SystemStatus { get; set; } = null;
        public InstallerSettings InstallerSetting { get; set; } = null;
        public App.Setting.Schedule Schedule { get; set; } = null;
        public string IoTConnectionString { get; set; } = null;
        public ExternalConnectionInformation ExConInfo { get; set; } = null;
        public DeviceConfiguration DeviceConfiguration { get; set; } = null;
        public PINInfo PINInfo { get; set; } = null;
        public SetTimeInfo SetTimeInfo { get; set; } = null;
        public App.Setting.NetworkSetting NetworkSetting { get; set; } = null;
    }
}
