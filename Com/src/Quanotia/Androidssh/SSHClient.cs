// Written in C# on the NuGet package SSH.NET (Renci.SshNet), because the Java side of this binding
// (com/quanotia/androidssh/SSHClient) can't be had: no jar with it exists. It keeps the binding's
// shape (a Java.Lang.Object with a (IntPtr, JniHandleOwnership) constructor) so BasicSSHParameter
// and SFTPParameter can still name it.
using System;
using System.IO;
using Android.Runtime;
using Renci.SshNet;

namespace Com.Quanotia.Androidssh {
	/// <summary>
	/// One SSH connection to the controller: SetConnection logs in with a password, SendCommand runs
	/// commands on it, SendFile copies a file to the account's Documents folder, and Dispose
	/// disconnects.
	/// </summary>
	[global::Android.Runtime.Register ("com/quanotia/androidssh/SSHClient", DoNotGenerateAcw=true)]
	public class SSHClient : global::Java.Lang.Object {

		/// <summary>
		/// Files are copied here, relative to the folder the server starts the account in (its
		/// home, c:\Data\Users\Administrator on the controller), so a file sent as "X" is the
		/// c:\Data\Users\Administrator\Documents\X that later commands name.
		/// </summary>
		const string RemoteFolder = "Documents/";

		ConnectionInfo connectionInfo;
		SshClient sshClient;
		SftpClient sftpClient;

		protected SSHClient (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public SSHClient ()
		{
		}

		/// <summary>
		/// Connects and logs in with the password. The connection is kept for the calls that
		/// follow. Returns false when the host can't be reached or the login is refused.
		/// </summary>
		public bool SetConnection (string host, int port, string user, string password)
		{
			Disconnect ();
			try {
				connectionInfo = new PasswordConnectionInfo (host, port, user, password);
				sshClient = new SshClient (connectionInfo);
				sshClient.Connect ();
				return true;
			} catch (Exception) {
				Disconnect ();
				return false;
			}
		}

		/// <summary>
		/// Runs each command in turn, even after one fails (a delete of a missing task must not
		/// stop the create after it). True when every command exited with status 0; false when one
		/// didn't, when the connection broke, or when there is no connection.
		/// </summary>
		public bool SendCommand (string[] commands)
		{
			if (sshClient == null || !sshClient.IsConnected)
				return false;

			bool allSucceeded = true;
			try {
				foreach (string command in commands) {
					using (SshCommand sshCommand = sshClient.RunCommand (command)) {
						if (sshCommand.ExitStatus != 0)
							allSucceeded = false;
					}
				}
			} catch (Exception) {
				return false;
			}
			return allSucceeded;
		}

		/// <summary>
		/// Copies the bytes over SFTP to the account's Documents folder under the given name,
		/// replacing any file there. Returns false when there is no connection or the copy fails.
		/// </summary>
		public bool SendFile (string name, byte[] data)
		{
			if (connectionInfo == null)
				return false;

			try {
				if (sftpClient == null)
					sftpClient = new SftpClient (connectionInfo);
				if (!sftpClient.IsConnected)
					sftpClient.Connect ();
				using (var stream = new MemoryStream (data)) {
					sftpClient.UploadFile (stream, RemoteFolder + name, true);
				}
				return true;
			} catch (Exception) {
				return false;
			}
		}

		void Disconnect ()
		{
			if (sftpClient != null) {
				sftpClient.Dispose ();
				sftpClient = null;
			}
			if (sshClient != null) {
				sshClient.Dispose ();
				sshClient = null;
			}
			connectionInfo = null;
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing)
				Disconnect ();
			base.Dispose (disposing);
		}
	}
}
