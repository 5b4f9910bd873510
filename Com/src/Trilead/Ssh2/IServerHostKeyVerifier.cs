/*
 * Binds a Java host key verifier interface. VerifyServerHostKey takes a string, an int, a second
 * string and a byte array, and its boolean result comes back from Java through the invoker.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2 {
	[global::Android.Runtime.Register ("com/trilead/ssh2/ServerHostKeyVerifier", "", "Com.Trilead.Ssh2.IServerHostKeyVerifierInvoker")]
	public interface IServerHostKeyVerifier : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		[global::Android.Runtime.Register ("verifyServerHostKey", "(Ljava/lang/String;ILjava/lang/String;[B)Z", "GetVerifyServerHostKey_Ljava_lang_String_ILjava_lang_String_arrayBHandler:Com.Trilead.Ssh2.IServerHostKeyVerifierInvoker, SSH_Lib_Android")]
		bool VerifyServerHostKey (string p0, int p1, string p2, byte[] p3);
	}
}
