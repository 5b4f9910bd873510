// Stands in for the device (inverter with its controller): the controller's SSH server (Windows OpenSSH with tzutil, shutdown, schtasks).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Claims;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.DevTunnels.Ssh;
using Microsoft.DevTunnels.Ssh.Events;
using Microsoft.DevTunnels.Ssh.Messages;
using Microsoft.DevTunnels.Ssh.Tcp;

namespace Device
{
    /// <summary>
    /// The controller's SSH server on all addresses: one account with a password; exec runs a
    /// command on the device's state and closes with its exit status; the sftp subsystem takes
    /// file uploads (open, write, close) into the device's files.
    /// </summary>
    public class DeviceSshServer : IDisposable
    {
        // The folder the account starts in, as Windows OpenSSH's SFTP names it.
        private const string const_home = "/c:/Data/Users/Administrator";

        private readonly DeviceStandIn m_device;
        private readonly string m_account;
        private readonly string m_password;
        private SshServer m_server;

        public DeviceSshServer(DeviceStandIn device, string account, string password)
        {
            m_device = device;
            m_account = account;
            m_password = password;
        }

        public void Start(int port)
        {
            m_server = new SshServer(new SshSessionConfiguration(), new TraceSource("device-ssh"));
            m_server.Credentials = new SshServerCredentials(SshAlgorithms.PublicKey.ECDsaSha2Nistp256.GenerateKeyPair());
            m_server.SessionAuthenticating += (sender, e) =>
            {
                // Only password logins for the one configured account are accepted here; Windows
                // OpenSSH also accepts public-key logins by default.
                if (e.AuthenticationType == SshAuthenticationType.ClientPassword && e.Username == m_account && e.Password == m_password)
                {
                    e.AuthenticationTask = Task.FromResult(new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, e.Username) }, "password")));
                }
            };
            m_server.ChannelOpening += (sender, e) => e.Channel.Request += (channel_sender, request) => OnRequest(e.Channel, request);
            m_server.ExceptionRaised += (sender, e) => m_device.Report($"ssh: {e.Message}");
            _ = m_server.AcceptSessionsAsync(port, IPAddress.Any);
        }

        public void Dispose()
        {
            m_server?.Dispose();
        }

        private void OnRequest(SshChannel channel, SshRequestEventArgs<ChannelRequestMessage> e)
        {
            // exec and subsystem both carry one string: the command or the subsystem's name.
            string text = e.Request.ConvertTo<CommandRequestMessage>().Command;
            // Only exec and the sftp subsystem are answered; shell and pty requests are left
            // unauthorized, whereas Windows OpenSSH gives an interactive command shell.
            if (e.RequestType == "exec")
            {
                e.IsAuthorized = true;
                e.ResponseContinuation = async response =>
                {
                    string output = Run(text, out uint status);
                    var stream = new SshStream(channel);
                    byte[] data = Encoding.UTF8.GetBytes(output + "\r\n");
                    await stream.WriteAsync(data, 0, data.Length);
                    await channel.CloseAsync(status);
                };
            }
            else if (e.RequestType == "subsystem" && text == "sftp")
            {
                e.IsAuthorized = true;
                var stream = new SshStream(channel);
                e.ResponseContinuation = response =>
                {
                    _ = Task.Run(() => ServeSftp(stream));
                    return Task.CompletedTask;
                };
            }
        }

        /// <summary>
        /// Carries out one command line as the controller does; anything else is unknown (exit 1).
        /// </summary>
        private string Run(string command, out uint status)
        {
            status = 1;
            Match tzutil = Regex.Match(command, "^tzutil /s \"([^\"]+)\"$", RegexOptions.IgnoreCase);
            Match shutdown = Regex.Match(command, @"^shutdown /r /t (\d+)$", RegexOptions.IgnoreCase);
            Match delete = Regex.Match(command, @"^schtasks /Delete /TN (\S+) /F$", RegexOptions.IgnoreCase);
            // Scheduling options before /TN are matched by .* and ignored; the task is only
            // recorded and is never run.
            Match create = Regex.Match(command, "^schtasks /Create .*/TN (\\S+) /TR \"([^\"]+)\"$", RegexOptions.IgnoreCase);
            if (tzutil.Success)
            {
                if (!m_device.State.SetTimeZone(tzutil.Groups[1].Value))
                    return $"ERROR: Invalid time zone ID: {tzutil.Groups[1].Value}";
                status = 0;
                return string.Empty;
            }
            if (shutdown.Success)
            {
                m_device.Restart(int.Parse(shutdown.Groups[1].Value));
                status = 0;
                return string.Empty;
            }
            if (delete.Success)
            {
                if (!m_device.State.DeleteTask(delete.Groups[1].Value))
                    return "ERROR: The system cannot find the file specified.";
                status = 0;
                return $"SUCCESS: The scheduled task \"{delete.Groups[1].Value}\" was successfully deleted.";
            }
            if (create.Success)
            {
                m_device.State.CreateTask(create.Groups[1].Value, create.Groups[2].Value);
                status = 0;
                return $"SUCCESS: The scheduled task \"{create.Groups[1].Value}\" has successfully been created.";
            }
            // Only the four command forms above are carried out; any other command line, including
            // ones Windows knows, gets this message and exit status 1.
            return $"'{command.Split(' ')[0]}' is not recognized as an internal or external command.";
        }

        #region SFTP

        // SFTP version 3 packets used by an upload.
        private const byte SSH_FXP_INIT = 1, SSH_FXP_VERSION = 2, SSH_FXP_OPEN = 3, SSH_FXP_CLOSE = 4, SSH_FXP_WRITE = 6, SSH_FXP_REALPATH = 16;
        private const byte SSH_FXP_STATUS = 101, SSH_FXP_HANDLE = 102, SSH_FXP_NAME = 104;
        private const uint SSH_FX_OK = 0, SSH_FX_FAILURE = 4, SSH_FX_OP_UNSUPPORTED = 8;

        /// <summary>
        /// Answers SFTP packets until the channel closes. A file opened is kept in memory and
        /// handed to the device's files when it is closed.
        /// </summary>
        private void ServeSftp(Stream stream)
        {
            var open_files = new Dictionary<string, (string path, MemoryStream data)>();
            int handles = 0;
            try
            {
                byte[] length;
                while ((length = ReadExactly(stream, 4)) != null)
                {
                    byte[] packet = ReadExactly(stream, (int)ReadUInt32(length, 0));
                    if (packet == null)
                        return;
                    int at = 1;
                    if (packet[0] == SSH_FXP_INIT)
                    {
                        Send(stream, SSH_FXP_VERSION, UInt32(3));
                        continue;
                    }
                    uint id = ReadUInt32(packet, at);
                    at += 4;
                    switch (packet[0])
                    {
                        case SSH_FXP_REALPATH:
                            string path = FullPath(ReadString(packet, ref at));
                            Send(stream, SSH_FXP_NAME, UInt32(id), UInt32(1), String(path), String(path), UInt32(0));
                            break;
                        case SSH_FXP_OPEN:
                            string handle = (handles++).ToString();
                            // Open flags and attributes are ignored: every open starts an empty
                            // in-memory file and never reads an existing one, whereas Windows
                            // OpenSSH's SFTP server follows the open flags.
                            open_files[handle] = (FullPath(ReadString(packet, ref at)), new MemoryStream());
                            Send(stream, SSH_FXP_HANDLE, UInt32(id), String(handle));
                            break;
                        case SSH_FXP_WRITE:
                            var file = open_files[ReadString(packet, ref at)];
                            file.data.Position = (long)((ulong)ReadUInt32(packet, at) << 32 | ReadUInt32(packet, at + 4));
                            at += 8;
                            int size = (int)ReadUInt32(packet, at);
                            file.data.Write(packet, at + 4, size);
                            SendStatus(stream, id, SSH_FX_OK);
                            break;
                        case SSH_FXP_CLOSE:
                            if (open_files.Remove(ReadString(packet, ref at), out var closed))
                            {
                                m_device.State.StoreFile(closed.path.TrimStart('/').Replace('/', '\\'), closed.data.ToArray());
                                SendStatus(stream, id, SSH_FX_OK);
                            }
                            else
                            {
                                SendStatus(stream, id, SSH_FX_FAILURE);
                            }
                            break;
                        default:
                            // Read, stat, directory, rename and remove requests get OP_UNSUPPORTED
                            // here, though Windows OpenSSH's SFTP server supports them.
                            SendStatus(stream, id, SSH_FX_OP_UNSUPPORTED);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                m_device.Report($"sftp: {e.Message}");
            }
        }

        /// <summary>The absolute path of a path relative to the home folder.</summary>
        private static string FullPath(string path)
        {
            string full = path.StartsWith("/") ? path : const_home + "/" + path;
            var parts = new List<string>();
            foreach (string part in full.Split('/'))
            {
                if (part == "..")
                {
                    if (parts.Count > 0)
                        parts.RemoveAt(parts.Count - 1);
                }
                else if (part.Length > 0 && part != ".")
                {
                    parts.Add(part);
                }
            }
            return "/" + string.Join("/", parts);
        }

        private static void SendStatus(Stream stream, uint id, uint code)
        {
            Send(stream, SSH_FXP_STATUS, UInt32(id), UInt32(code), String(code == SSH_FX_OK ? "OK" : "Failure"), String(string.Empty));
        }

        private static void Send(Stream stream, byte type, params byte[][] fields)
        {
            var packet = new MemoryStream();
            packet.WriteByte(type);
            foreach (byte[] field in fields)
            {
                packet.Write(field, 0, field.Length);
            }
            byte[] body = packet.ToArray();
            byte[] data = new byte[body.Length + 4];
            UInt32((uint)body.Length).CopyTo(data, 0);
            body.CopyTo(data, 4);
            stream.Write(data, 0, data.Length);
        }

        private static byte[] UInt32(uint value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        private static byte[] String(string value)
        {
            byte[] text = Encoding.UTF8.GetBytes(value);
            byte[] data = new byte[text.Length + 4];
            UInt32((uint)text.Length).CopyTo(data, 0);
            text.CopyTo(data, 4);
            return data;
        }

        private static uint ReadUInt32(byte[] data, int at)
        {
            return (uint)(data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]);
        }

        private static string ReadString(byte[] data, ref int at)
        {
            int size = (int)ReadUInt32(data, at);
            string value = Encoding.UTF8.GetString(data, at + 4, size);
            at += 4 + size;
            return value;
        }

        /// <summary>Reads count bytes, or returns null when the other side closes first.</summary>
        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] data = new byte[count];
            int read = 0;
            while (read < count)
            {
                int size = stream.Read(data, read, count - read);
                if (size == 0)
                    return null;
                read += size;
            }
            return data;
        }

        #endregion
    }
}
