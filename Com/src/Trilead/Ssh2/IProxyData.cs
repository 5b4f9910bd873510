/*
 * Binds a Java proxy interface whose one method, openConnection, takes a string and two ints. It
 * returns a Java Socket wrapper, per the JNI signature (Ljava/lang/String;II)Ljava/net/Socket;.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2 {
	[global::Android.Runtime.Register ("com/trilead/ssh2/ProxyData", "", "Com.Trilead.Ssh2.IProxyDataInvoker")]
	public interface IProxyData : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		[global::Android.Runtime.Register ("openConnection", "(Ljava/lang/String;II)Ljava/net/Socket;", "GetOpenConnection_Ljava_lang_String_IIHandler:Com.Trilead.Ssh2.IProxyDataInvoker, SSH_Lib_Android")]
		Java.Net.Socket OpenConnection (string p0, int p1, int p2);
	}
}
