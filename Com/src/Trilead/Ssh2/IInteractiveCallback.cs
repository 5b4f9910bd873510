/*
 * Binds a Java interactive callback interface through JNI. Its one method, replyToChallenge, takes
 * two strings, an int, a string array and a boolean array, and returns a string array.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2 {
	[global::Android.Runtime.Register ("com/trilead/ssh2/InteractiveCallback", "", "Com.Trilead.Ssh2.IInteractiveCallbackInvoker")]
	public interface IInteractiveCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		[global::Android.Runtime.Register ("replyToChallenge", "(Ljava/lang/String;Ljava/lang/String;I[Ljava/lang/String;[Z)[Ljava/lang/String;", "GetReplyToChallenge_Ljava_lang_String_Ljava_lang_String_IarrayLjava_lang_String_arrayZHandler:Com.Trilead.Ssh2.IInteractiveCallbackInvoker, SSH_Lib_Android")]
		string[] ReplyToChallenge (string p0, string p1, int p2, string[] p3, bool[] p4);
	}
}
