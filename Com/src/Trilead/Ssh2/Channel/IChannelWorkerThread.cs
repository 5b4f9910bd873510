/*
 * Lets C# call stopWorking on a Java channel worker object. This is the interface's only method,
 * and it takes no arguments and returns nothing.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Channel {
	[global::Android.Runtime.Register ("com/trilead/ssh2/channel/IChannelWorkerThread", "", "Com.Trilead.Ssh2.Channel.IChannelWorkerThreadInvoker")]
	public interface IChannelWorkerThread : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		[global::Android.Runtime.Register ("stopWorking", "()V", "GetStopWorkingHandler:Com.Trilead.Ssh2.Channel.IChannelWorkerThreadInvoker, SSH_Lib_Android")]
		void StopWorking ();
	}
}
