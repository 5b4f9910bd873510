/*
 * Binds a Java debug logger interface whose single log method takes an int and two strings. This
 * matches the JNI signature (ILjava/lang/String;Ljava/lang/String;)V.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2 {
	[global::Android.Runtime.Register ("com/trilead/ssh2/DebugLogger", "", "Com.Trilead.Ssh2.IDebugLoggerInvoker")]
	public interface IDebugLogger : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		[global::Android.Runtime.Register ("log", "(ILjava/lang/String;Ljava/lang/String;)V", "GetLog_ILjava_lang_String_Ljava_lang_String_Handler:Com.Trilead.Ssh2.IDebugLoggerInvoker, SSH_Lib_Android")]
		void Log (int p0, string p1, string p2);
	}
}
