using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Service;
using SeldeNex.SocketConnections;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SeldeNex.App.Framework.Network
{
    /// <summary>
    /// For convenience, there is data wrapped around raw data when it is sent to server
    /// The first 4 bytes represents the size (body) of the data, the following data is based on the size
    /// </summary>
    public static class SocketConnectionHandler
    {
        /// <summary>
        /// The largest message body accepted from a device; a length header above this fails the
        /// read before any body bytes are taken.
        /// </summary>
        private const int const_int_receive_buffersize = 65536;

        /// <summary>
        /// It connects to the Quanotia device through LAN (socket in particular) but the socket is run on one thread and the this method is returned immediately 
        /// It is suitable for domain that needs an execution of socket but not interrupting the main execution. One place is going to send a bulk of data console messages to for debug/bugs tracking
        /// </summary>
        /// <param name="ipaddress"></param>
        /// <param name="port"></param>
        /// <param name="message"></param>
        /// <param name="cb_succ"></param>
        /// <param name="cb_ex"></param>
        /// <param name="timeout"></param>
        public static async void ConnectToSocket(string ipaddress, int port, SocketConnectionMessage message, Action<SocketConnectionMessage> cb_succ, Action<Exception> cb_ex, int timeout = -1)
        {
            // The method is async void, so callers cannot await it or catch its errors; results
            // and failures arrive only through cb_succ and cb_ex.
            await Task.Run(async () =>
            {
                try
                {
                    PINHandler.PINCheckResult last_pin_check_result = PINHandler.PINCheckResult.RESEND_MESSAGE;
                    // A socket cannot connect again once it has been disconnected, so each
                    // RESEND_MESSAGE pass opens a socket of its own.
                    while (last_pin_check_result == PINHandler.PINCheckResult.RESEND_MESSAGE)
                    {
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        {
                            // Without a timeout no send or receive limit is set, so a silent device
                            // can block this worker thread indefinitely.
                            if (timeout != -1)
                            {
                                socket.SendTimeout = timeout;
                                socket.ReceiveTimeout = timeout;
                            }

                            // connect to the server
                            socket.Connect(ipaddress, port);

                            if (message.CMD != SocketConnectionCMD.RequestSerialNumber) // serial does not need pin as it is normally used as identifier
                            {
                                // AppendPIN runs on each pass, so a resend carries the PIN held by
                                // PINHandler at that moment.
                                PINHandler.AppendPIN(message);
                            }

                            var data_package = GetDataPackage(message);
                            // send the message
                            socket.Send(data_package);

                            // wait and receive data from the client. Note that the received data is generally same size as the sent data
                            SocketConnectionMessage received_msg = GetMessage(socket);


                            if (message.CMD != SocketConnectionCMD.RequestSerialNumber)
                            {
                                last_pin_check_result = await PINHandler.CheckPIN(received_msg);
                            }
                            else
                            {
                                last_pin_check_result = PINHandler.PINCheckResult.PASS;
                            }


                            if (last_pin_check_result == PINHandler.PINCheckResult.ERROR)
                            {
                                throw new Exception("There is an error when talking to ExCom with PIN");
                            }
                            else if (last_pin_check_result == PINHandler.PINCheckResult.PASS)
                            {
                                // After PASS the loop ends, since only RESEND_MESSAGE repeats it.
                                cb_succ?.Invoke(received_msg);

                            }
                            else if (last_pin_check_result == PINHandler.PINCheckResult.CANCEL_SESSION)
                            {
                                throw new Exception("Cancel PIN entering...");
                            }

                        }
                    }

                    return;
                }
                catch (Exception ex)
                {
                    LowLevelExceptionHandler.HandleException(ex, "ConnectToSocket", nameof(SocketConnectionHandler), "Network");
                    cb_ex?.Invoke(ex);
                }
            });
        }


        /// <summary>
        /// It connects to the Quanotia device through LAN (socket in particular)
        /// </summary>
        /// <param name="ipaddress"></param>
        /// <param name="port"></param>
        /// <param name="message"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static SocketConnectionMessage ConnectToSocket(string ipaddress, int port, SocketConnectionMessage message, int timeout = -1)
        {
            try
            {

                PINHandler.PINCheckResult last_pin_check_result = PINHandler.PINCheckResult.RESEND_MESSAGE;
                // A socket cannot connect again once it has been disconnected, so each
                // RESEND_MESSAGE pass opens a socket of its own.
                while (last_pin_check_result == PINHandler.PINCheckResult.RESEND_MESSAGE)
                {
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                    {
                        // -1 means 5000 ms here, unlike the callback overload where -1 sets no limit.
                        socket.SendTimeout = timeout == -1 ? 5000 : timeout;
                        socket.ReceiveTimeout = timeout == -1 ? 5000 : timeout;

                        // connect to the server
                        socket.Connect(ipaddress, port);

                        if (message.CMD != SocketConnectionCMD.RequestSerialNumber) // serial does not need pin as it is normally used as identifier
                        {
                            PINHandler.AppendPIN(message);
                        }

                        var data_package = GetDataPackage(message);
                        // send the message
                        socket.Send(data_package);

                        // wait and receive data from the client. Note that the received data is generally same size as the sent data
                        SocketConnectionMessage received_msg = GetMessage(socket);


                        if (message.CMD != SocketConnectionCMD.RequestSerialNumber)
                        {
                            Task<PINHandler.PINCheckResult> task = PINHandler.CheckPIN(received_msg);
                            task.Wait();

                            last_pin_check_result = task.Result;
                        }
                        else
                        {
                            last_pin_check_result = PINHandler.PINCheckResult.PASS;
                        }





                        if (last_pin_check_result == PINHandler.PINCheckResult.PASS)
                        {
                            return received_msg;

                        }
                        else if (last_pin_check_result == PINHandler.PINCheckResult.ERROR)
                        {
                            throw new Exception("There is an error when talking to ExCom with PIN");
                        }
                        else if (last_pin_check_result == PINHandler.PINCheckResult.CANCEL_SESSION)
                        {
                            throw new Exception("Cancel PIN entering...");
                        }

                    }
                }


                // Reached only when the PIN check gives a result that is not listed above; the
                // caller sees it as a failed call.
                return new SocketConnectionMessage()
                {
                    CMD = SocketConnectionCMD.NotValid
                };
            }
            catch (Exception ex)
            {
                LowLevelExceptionHandler.HandleException(ex, "ConnectToSocket", nameof(SocketConnectionHandler), "Network");

                // Every failure, including a cancelled PIN entry, returns a NotValid message, so
                // callers cannot tell the cause from the result.
                return new SocketConnectionMessage()
                {
                    CMD = SocketConnectionCMD.NotValid
                };
            }
        }




        private static byte[] GetDataPackage(SocketConnectionMessage raw_message)
        {
            try
            {
                var data = SocketConnectionMessage.Serialize(raw_message);


                // for convenience purpose, I add a 4-byte data header into a new data holder that will be sent to the destination
                // this 4-byte header represents the size of the raw_messsage
                byte[] header = BitConverter.GetBytes((UInt32)data.Length);
                byte[] package = new byte[data.Length + header.Length];
                header.CopyTo(package, 0);
                data.CopyTo(package, header.Length);

                return package;
            }
            catch (Exception ex)
            {
                LowLevelExceptionHandler.HandleException(ex, "GetDataPackage", nameof(SocketConnectionHandler), "Network");
                // An empty array is still sent by the callers, so the device receives a
                // zero-length packet instead of an error.
                return new byte[0];
            }
        }

        private static SocketConnectionMessage GetMessage(Socket socket)
        {
            try
            {
                var received_data = new byte[4];
                // One Receive may return fewer than 4 bytes, so the header is read until all
                // 4 bytes have arrived.
                int header_read = 0;
                while (header_read < received_data.Length)
                {
                    int header_size = socket.Receive(received_data, header_read, received_data.Length - header_read, SocketFlags.None);
                    if (header_size == 0)
                    {
                        throw new Exception("Connection closed before the message header was received");
                    }
                    header_read += header_size;
                }
                UInt32 data_size = BitConverter.ToUInt32(received_data, 0);

                if (data_size > const_int_receive_buffersize)
                {
                    throw new Exception($"Received message size {data_size} exceeds the receive buffer size {const_int_receive_buffersize}");
                }

                // The whole 64 KiB buffer is passed to Deserialize whatever the real size, so the
                // bytes after data_size are zero.
                byte[] data = new byte[const_int_receive_buffersize];
                var curr_data_size = data_size;
                byte[] buffer = new byte[1024];
                while (curr_data_size > 0)
                {
                    var to_read = (int)Math.Min((uint)buffer.Length, curr_data_size);
                    var size = (uint)socket.Receive(buffer, 0, to_read, SocketFlags.None);
                    // A closed connection ends the read early and the read fails instead of
                    // deserializing the part read so far.
                    if (size == 0) throw new Exception($"Connection closed after {data_size - curr_data_size} of {data_size} message bytes"); // connection closed by the remote side
                    // data_size - curr_data_size is the offset of bytes already read; for a
                    // 3000-byte body the reads land at 0, 1024 and 2048.
                    Array.Copy(buffer, 0, data, data_size - curr_data_size, size);
                    curr_data_size -= size;
                }

                var msg = SocketConnectionMessage.Deserialize(data);
                return msg;
            }
            catch (Exception ex)
            {
                LowLevelExceptionHandler.HandleException(ex, "GetMessage", nameof(SocketConnectionHandler), "Network");
                return new SocketConnectionMessage()
                {
                    CMD = SocketConnectionCMD.NotValid
                };
            }
        }
    }
}
