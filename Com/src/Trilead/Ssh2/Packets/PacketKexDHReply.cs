/*
 * Wraps the Java class com/trilead/ssh2/packets/PacketKexDHReply so managed code can build it from
 * a byte array and two ints, then read three byte arrays through getF, getHostKey and
 * getSignature. Each read crosses JNI into the Java object and turns the returned Java array into
 * a managed byte[]. The static n_ callbacks and their cached delegates work the other way, for
 * Java calls that reach a managed subclass override. All members resolve their Java class and
 * methods through the shared _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Packets {
	[global::Android.Runtime.Register ("com/trilead/ssh2/packets/PacketKexDHReply", DoNotGenerateAcw=true)]
	public class PacketKexDHReply : global::Java.Lang.Object {
		/// <summary>
		/// Peer member table keyed by the JNI class name; the constructor and every getter below
		/// look up their Java methods through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/packets/PacketKexDHReply", typeof (PacketKexDHReply));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this object takes over that
		/// reference.
		/// </summary>
		protected PacketKexDHReply (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getF;
		static Delegate cb_getHostKey;
		static Delegate cb_getSignature;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.packets']/class[@name='PacketKexDHReply']/constructor[@name='PacketKexDHReply' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register (".ctor", "([BII)V", "")]
		public unsafe PacketKexDHReply (byte[] p0, int p1, int p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means a Java peer exists, so returning here keeps one managed
			// object from getting a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			// The managed bytes go into a new Java array, and the Java constructor works on that
			// array, not on p0 itself.
			global::System.IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {

				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// Start creates the Java object for the runtime type and SetHandle adopts its
				// local reference before Finish completes construction, so callbacks during
				// construction find this peer.
				var __r = _members.InstanceMethods.StartCreateInstance ("([BII)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([BII)V", this, __args);
			} finally {
				if (p0 != null) {
					// Copies the Java array back into p0 so Java-side changes reach the caller,
					// then frees the local reference; both steps are skipped for a null p0.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}


		/// <summary>
		/// Reached from Java when getF lands on a managed override; DoNotTransfer finds the peer
		/// without taking over the caller's reference.
		/// </summary>
		static IntPtr n_GetF (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexDHReply __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexDHReply> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetF ());
		}

		static Delegate GetGetFHandler ()
		{
			// Builds the JNI-callable delegate once and caches it in cb_getF for every later
			// request.
			if (cb_getF == null)
				cb_getF = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetF);
			return cb_getF;
		}

		[Register ("getF", "()[B", "GetGetFHandler")]
		public virtual unsafe byte[] GetF ()
		{
			// ()[B names a method with no arguments that returns a Java byte array.
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getF.()[B", this, null).Handle;
			// TransferLocalRef releases the Java array's local reference after its contents become
			// the returned byte[].
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static IntPtr n_GetHostKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexDHReply __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexDHReply> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetHostKey ());
		}

		static Delegate GetGetHostKeyHandler ()
		{
			if (cb_getHostKey == null)
				cb_getHostKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHostKey);
			return cb_getHostKey;
		}

		[Register ("getHostKey", "()[B", "GetGetHostKeyHandler")]
		public virtual unsafe byte[] GetHostKey ()
		{
			// Same call-and-convert steps as GetF, and each call goes to Java again.
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getHostKey.()[B", this, null).Handle;
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static IntPtr n_GetSignature (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexDHReply __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexDHReply> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetSignature ());
		}

		static Delegate GetGetSignatureHandler ()
		{
			if (cb_getSignature == null)
				cb_getSignature = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSignature);
			return cb_getSignature;
		}

		[Register ("getSignature", "()[B", "GetGetSignatureHandler")]
		public virtual unsafe byte[] GetSignature ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getSignature.()[B", this, null).Handle;
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

	}
}
