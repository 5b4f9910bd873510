/*
 * Managed wrapper over com/trilead/ssh2/crypto/KeyMaterial, with six byte[] instance fields
 * exposed as IList<byte> properties and one static factory, Create. Create marshals its ten
 * arguments into JNI values, calls the Java static create method and wraps the returned Java
 * object as a KeyMaterial. Afterwards, each property reads or replaces one Java field at a time,
 * and no values are held on the managed side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Crypto
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='KeyMaterial']"
	[Register ("com/trilead/ssh2/crypto/KeyMaterial", DoNotGenerateAcw=true)]
	public class KeyMaterial : global::Java.Lang.Object {
		/// <summary>
		/// Per-class cache of JNI lookups for the Java class named here. The six field keys and the
		/// create key all resolve through it by exact name and JNI signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/crypto/KeyMaterial", typeof (KeyMaterial));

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

		protected KeyMaterial (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='KeyMaterial']/constructor[@name='KeyMaterial' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe KeyMaterial () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means this wrapper is bound to a Java object, so
			// creating a second one is skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;


			// The Start/Finish pair runs the Java no-argument constructor. SetHandle between them
			// binds the new local reference to this wrapper first.
			global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='KeyMaterial']/field[@name='enc_key_client_to_server']"
		[Register ("enc_key_client_to_server")]
		public global::System.Collections.Generic.IList<byte> EncKeyClientToServer {
			// The key "enc_key_client_to_server.[B" names the field and its JNI type, byte[]. The
			// returned local reference is given to the wrapper to own.
			get { return JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("enc_key_client_to_server.[B", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// A new local Java byte array is built from the list and stored into the field.
				// Its local reference is deleted in finally. The Java field keeps the array itself
				// reachable.
				IntPtr native_value = JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("enc_key_client_to_server.[B", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='KeyMaterial']/field[@name='enc_key_server_to_client']"
		[Register ("enc_key_server_to_client")]
		public global::System.Collections.Generic.IList<byte> EncKeyServerToClient {
			// Same read and replace pattern as EncKeyClientToServer, keyed by
			// enc_key_server_to_client.
			get { return JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("enc_key_server_to_client.[B", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("enc_key_server_to_client.[B", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='KeyMaterial']/field[@name='initial_iv_client_to_server']"
		[Register ("initial_iv_client_to_server")]
		public global::System.Collections.Generic.IList<byte> InitialIvClientToServer {
			// Same pattern, keyed by initial_iv_client_to_server.
			get { return JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("initial_iv_client_to_server.[B", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("initial_iv_client_to_server.[B", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='KeyMaterial']/field[@name='initial_iv_server_to_client']"
		[Register ("initial_iv_server_to_client")]
		public global::System.Collections.Generic.IList<byte> InitialIvServerToClient {
			// Same pattern, keyed by initial_iv_server_to_client.
			get { return JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("initial_iv_server_to_client.[B", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("initial_iv_server_to_client.[B", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='KeyMaterial']/field[@name='integrity_key_client_to_server']"
		[Register ("integrity_key_client_to_server")]
		public global::System.Collections.Generic.IList<byte> IntegrityKeyClientToServer {
			// Same pattern, keyed by integrity_key_client_to_server.
			get { return JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("integrity_key_client_to_server.[B", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("integrity_key_client_to_server.[B", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='KeyMaterial']/field[@name='integrity_key_server_to_client']"
		[Register ("integrity_key_server_to_client")]
		public global::System.Collections.Generic.IList<byte> IntegrityKeyServerToClient {
			// Same pattern, keyed by integrity_key_server_to_client.
			get { return JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("integrity_key_server_to_client.[B", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("integrity_key_server_to_client.[B", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='KeyMaterial']/method[@name='create' and count(parameter)=10 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='java.math.BigInteger'] and parameter[4][@type='byte[]'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='int'] and parameter[8][@type='int'] and parameter[9][@type='int'] and parameter[10][@type='int']]"
		[Register ("create", "(Ljava/lang/String;[BLjava/math/BigInteger;[BIIIIII)Lcom/trilead/ssh2/crypto/KeyMaterial;", "")]
		public static unsafe global::Com.Trilead.Ssh2.Crypto.KeyMaterial Create (string p0, byte[] p1, global::Java.Math.BigInteger p2, byte[] p3, int p4, int p5, int p6, int p7, int p8, int p9)
		{
			// The string and both arrays each get their own local Java reference before the try,
			// so the finally block can release every one of them.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewArray (p1);
			IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewArray (p3);
			try {
				// There are ten stack slots, one per parameter in the signature: String, [B,
				// BigInteger and [B, then six I. They are filled below in that order, indices 0 to
				// 9.
				var __a = stackalloc JniArgumentValue [10];
				__a [0] = new JniArgumentValue (native_p0);
				__a [1] = new JniArgumentValue (native_p1);
				// The BigInteger is already a Java object, so its own handle is passed without a
				// new reference. A null p2 becomes a zero handle, which JNI treats as null.
				__a [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__a [3] = new JniArgumentValue (native_p3);
				// The six ints go across by value and need no cleanup.
				__a [4] = new JniArgumentValue (p4);
				__a [5] = new JniArgumentValue (p5);
				__a [6] = new JniArgumentValue (p6);
				__a [7] = new JniArgumentValue (p7);
				__a [8] = new JniArgumentValue (p8);
				__a [9] = new JniArgumentValue (p9);
				// The full JNI signature picks the ten-argument create method and declares a
				// KeyMaterial return type.
				global::Java.Interop.JniObjectReference __r = _members.StaticMethods.InvokeObjectMethod ("create.(Ljava/lang/String;[BLjava/math/BigInteger;[BIIIIII)Lcom/trilead/ssh2/crypto/KeyMaterial;", __a);
				// GetObject wraps the returned reference as a KeyMaterial and takes ownership of
				// the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Crypto.KeyMaterial> (__r.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The string reference is always deleted. The arrays are copied back into p1 and
				// p3, then released, only when those arguments are non-null. This cleanup runs
				// even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p1, p1);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				}
				if (p3 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p3, p3);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				}
			}
		}

	}
}
