/*
 * Binds a Java message handler interface with one method taking a byte array and an int. This
 * matches the JNI signature ([BI)V, so nothing is returned to the caller.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Transport {
	[global::Android.Runtime.Register ("com/trilead/ssh2/transport/MessageHandler", "", "Com.Trilead.Ssh2.Transport.IMessageHandlerInvoker")]
	public interface IMessageHandler : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		[global::Android.Runtime.Register ("handleMessage", "([BI)V", "GetHandleMessage_arrayBIHandler:Com.Trilead.Ssh2.Transport.IMessageHandlerInvoker, SSH_Lib_Android")]
		void HandleMessage (byte[] p0, int p1);
	}
}
