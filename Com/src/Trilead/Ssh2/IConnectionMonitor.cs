/*
 * Binds a Java connection monitor interface with one callback, connectionLost. It receives a Java
 * Throwable wrapper, returns nothing, and is routed through its invoker class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2 {
	[global::Android.Runtime.Register ("com/trilead/ssh2/ConnectionMonitor", "", "Com.Trilead.Ssh2.IConnectionMonitorInvoker")]
	public interface IConnectionMonitor : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		[global::Android.Runtime.Register ("connectionLost", "(Ljava/lang/Throwable;)V", "GetConnectionLost_Ljava_lang_Throwable_Handler:Com.Trilead.Ssh2.IConnectionMonitorInvoker, SSH_Lib_Android")]
		void ConnectionLost (global::Java.Lang.Throwable p0);
	}
}
