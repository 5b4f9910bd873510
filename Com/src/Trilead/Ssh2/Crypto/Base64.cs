/*
 * Managed binding for the Java class com/trilead/ssh2/crypto/Base64, reached over JNI. Decode and
 * Encode each follow the same steps. They copy the managed argument into a new Java array and call
 * the Java static method by its name and JNI signature. They wrap the returned Java array as a
 * managed array, then copy the argument array back and release its local reference. All member
 * lookups go through the shared static _members cache.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Crypto
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='Base64']"
	[global::Android.Runtime.Register ("com/trilead/ssh2/crypto/Base64", DoNotGenerateAcw=true)]
	public class Base64 : global::Java.Lang.Object {
		/// <summary>
		/// Per-class cache of JNI member lookups for the Java class named here. Every method call
		/// in this class resolves its "name.signature" key through it, so a key that does not match
		/// the Java member exactly fails only at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/crypto/Base64", typeof (Base64));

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

		protected Base64 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='Base64']/constructor[@name='Base64' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Base64 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this wrapper is already bound to a Java object, so no second
			// Java instance is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;


			// StartCreateInstance and FinishCreateInstance bracket the Java no-argument
			// constructor "()V". SetHandle sits between them so this wrapper owns the new local
			// reference before construction finishes.
			global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='Base64']/method[@name='decode' and count(parameter)=1 and parameter[1][@type='char[]']]"
		[global::Android.Runtime.Register ("decode", "([C)[B", "")]
		public static unsafe byte[] Decode (char[] p0)
		{
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				// "([C)[B" means one char[] argument and a byte[] result, so a single stack slot
				// holds the argument.
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_p0);
				global::Java.Interop.JniObjectReference __r = _members.StaticMethods.InvokeObjectMethod ("decode.([C)[B", __a);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__r.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Copy-back and release run even when the Java call throws, but only for a
				// non-null argument.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='Base64']/method[@name='encode' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("encode", "([B)[C", "")]
		public static unsafe char[] Encode (byte[] p0)
		{
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_p0);
				global::Java.Interop.JniObjectReference __r = _members.StaticMethods.InvokeObjectMethod ("encode.([B)[C", __a);
				return (char[]) global::Android.Runtime.JNIEnv.GetArray (__r.Handle, JniHandleOwnership.TransferLocalRef, typeof (char));
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

	}
}
