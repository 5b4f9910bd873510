/*
 * Gives C# code a typed view of a Java checksum interface. Calls to its value, copy, reset and
 * update methods are routed through JNI. Each Register attribute names the Java type or method,
 * its JNI signature and the invoker handler used to dispatch the call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jcraft.Jzlib {
	[global::Android.Runtime.Register ("com/jcraft/jzlib/Checksum", "", "Com.Jcraft.Jzlib.IChecksumInvoker")]
	public interface IChecksum : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		long Value {
			[global::Android.Runtime.Register ("getValue", "()J", "GetGetValueHandler:Com.Jcraft.Jzlib.IChecksumInvoker, SSH_Lib_Android")]
			get;
		}

		[global::Android.Runtime.Register ("copy", "()Lcom/jcraft/jzlib/Checksum;", "GetCopyHandler:Com.Jcraft.Jzlib.IChecksumInvoker, SSH_Lib_Android")]
		global::Com.Jcraft.Jzlib.IChecksum Copy ();

		[global::Android.Runtime.Register ("reset", "()V", "GetResetHandler:Com.Jcraft.Jzlib.IChecksumInvoker, SSH_Lib_Android")]
		void Reset ();

		/// <summary>
		/// The (J)V signature binds this overload to the Java reset that takes a long. The
		/// no-argument reset uses ()V, so the two do not clash.
		/// </summary>
		[global::Android.Runtime.Register ("reset", "(J)V", "GetReset_JHandler:Com.Jcraft.Jzlib.IChecksumInvoker, SSH_Lib_Android")]
		void Reset (long p0);

		/// <summary>
		/// The ([BII)V signature means one byte array, two ints and no return value.
		/// </summary>
		[global::Android.Runtime.Register ("update", "([BII)V", "GetUpdate_arrayBIIHandler:Com.Jcraft.Jzlib.IChecksumInvoker, SSH_Lib_Android")]
		void Update (byte[] p0, int p1, int p2);
	}
}
