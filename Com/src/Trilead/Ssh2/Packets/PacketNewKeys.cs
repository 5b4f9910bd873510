/*
 * Wraps the Java class com/trilead/ssh2/packets/PacketNewKeys, which can be built with no
 * arguments or from a byte array and two ints and exposes one member, getPayload. Construction
 * creates the Java object through JNI and attaches it to this managed peer. GetPayload calls into
 * Java and turns the returned Java byte array into a managed byte[], while n_GetPayload and its
 * cached delegate serve Java calls that land on a managed subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Packets {
	[global::Android.Runtime.Register ("com/trilead/ssh2/packets/PacketNewKeys", DoNotGenerateAcw=true)]
	public class PacketNewKeys : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/packets/PacketNewKeys", typeof (PacketNewKeys));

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

		protected PacketNewKeys (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate cache for n_GetPayload, filled the first time GetGetPayloadHandler is called.
		/// </summary>
		static Delegate cb_getPayload;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.packets']/class[@name='PacketNewKeys']/constructor[@name='PacketNewKeys' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PacketNewKeys () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java peer is already attached, so no second Java object is
			// made.
			if (Handle != IntPtr.Zero)
				return;

			// The ()V signature takes no arguments, so a null argument pointer goes to both the
			// start and finish steps.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.packets']/class[@name='PacketNewKeys']/constructor[@name='PacketNewKeys' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register (".ctor", "([BII)V", "")]
		public unsafe PacketNewKeys (byte[] p0, int p1, int p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// p0's contents go to Java as a new array; afterwards the finally block copies them
			// back and frees that array's local reference.
			global::System.IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {

				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				var __r = _members.InstanceMethods.StartCreateInstance ("([BII)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([BII)V", this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}


		static IntPtr n_GetPayload (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketNewKeys __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketNewKeys> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed result into a new Java array whose local reference goes to the
			// Java caller.
			return JNIEnv.NewArray (__this.GetPayload ());
		}

		static Delegate GetGetPayloadHandler ()
		{
			if (cb_getPayload == null)
				cb_getPayload = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPayload);
			return cb_getPayload;
		}

		[Register ("getPayload", "()[B", "GetGetPayloadHandler")]
		public virtual unsafe byte[] GetPayload ()
		{
			// Each use is a separate JNI call; getPayload is found through _members by its name
			// and ()[B signature.
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPayload.()[B", this, null).Handle;
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

	}
}
