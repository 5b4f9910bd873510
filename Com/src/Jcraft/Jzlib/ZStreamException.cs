/*
 * Wraps a Java IOException subclass so managed code can create, throw and catch it. Each public
 * constructor first checks whether a Java peer is already attached. If not, it asks the shared JNI
 * member table to create the Java object, binds that object's handle to this instance, and then
 * finishes construction.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jcraft.Jzlib
{
	[global::Android.Runtime.Register ("com/jcraft/jzlib/ZStreamException", DoNotGenerateAcw=true)]
	public class ZStreamException : global::Java.IO.IOException {

		/// <summary>
		/// All JNI lookups for this class go through this single member table, keyed by the Java
		/// class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/jcraft/jzlib/ZStreamException", typeof (ZStreamException));
		
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Wraps an existing Java object; transfer says who owns the handle passed in.
		/// </summary>
		protected ZStreamException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ZStreamException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already attached, no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;
			
			// SetHandle takes over the new local reference. FinishCreateInstance is called only
			// after the handle is set.
			SetHandle (
					_members.InstanceMethods.StartCreateInstance ("()V", GetType (), null).Handle,
					JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ZStreamException (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			
			// The message is turned into a JNI local string reference. The finally block deletes
			// it even if construction throws.
			var __p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (__p0);
				SetHandle (
						_members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args).Handle,
						JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			}
			finally {
				JNIEnv.DeleteLocalRef (__p0);
			}
		}
	}
}
