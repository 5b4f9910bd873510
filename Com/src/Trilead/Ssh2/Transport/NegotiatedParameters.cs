/*
 * Mirrors a Java class that holds one boolean and ten strings: key exchange, host key, and
 * per-direction encryption, MAC, compression and language names. Each public Java field is exposed
 * as a .NET property that reads or writes the field through JNI on every access, so no value is
 * cached on the managed side. String properties convert between .NET and Java strings and release
 * the temporary JNI reference each time. The boolean field passes directly. All accessors go
 * through one static member table keyed by the Java class name, and they need a live Java object,
 * from the constructor or an existing handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Transport {
	[global::Android.Runtime.Register ("com/trilead/ssh2/transport/NegotiatedParameters", DoNotGenerateAcw=true)]
	public partial class NegotiatedParameters : global::Java.Lang.Object {

		/// <summary>
		/// Every field accessor below resolves its Java field through this table, using a key made
		/// of the field name, a dot and the JNI type signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/transport/NegotiatedParameters", typeof (NegotiatedParameters));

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

		protected NegotiatedParameters (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/constructor[@name='NegotiatedParameters' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NegotiatedParameters () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java peer that is already attached is kept, and no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Allocation, binding the handle to this wrapper, then running the Java
				// constructor must happen in this order so the wrapper owns the reference before
				// the object is initialised.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='comp_algo_client_to_server']"
		[Register ("comp_algo_client_to_server")]
		public string CompAlgoClientToServer {
			// GetObjectValue returns a local reference to the Java string. Passing
			// TransferLocalRef lets GetString release it after copying the text into a new .NET
			// string.
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("comp_algo_client_to_server.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A new Java string is made from the value on each write.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("comp_algo_client_to_server.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					// This runs in finally so the local reference is freed even when SetValue
					// throws. The Java field holds its own reference, so the stored string
					// survives this delete.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='comp_algo_server_to_client']"
		[Register ("comp_algo_server_to_client")]
		public string CompAlgoServerToClient {
			get {
				// The read and write work the same way as CompAlgoClientToServer, only against the
				// opposite-direction field name.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("comp_algo_server_to_client.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("comp_algo_server_to_client.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='enc_algo_client_to_server']"
		[Register ("enc_algo_client_to_server")]
		public string EncAlgoClientToServer {
			get {
				// Each read crosses JNI and builds a fresh .NET string, so two reads return
				// distinct string instances even when the field has not changed.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("enc_algo_client_to_server.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("enc_algo_client_to_server.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					// A Java string created for a write must always be released here, or each
					// assignment would leave one local reference behind until the JNI frame ends.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='enc_algo_server_to_client']"
		[Register ("enc_algo_server_to_client")]
		public string EncAlgoServerToClient {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("enc_algo_server_to_client.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("enc_algo_server_to_client.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='guessOK']"
		[Register ("guessOK")]
		public bool GuessOK {
			get {
				// The signature Z marks a primitive boolean field. No object reference is created,
				// so unlike the string properties there is nothing to release.
				return _members.InstanceFields.GetBooleanValue ("guessOK.Z", this);
			}
			set {
				// The value is written straight into the Java field, and a later read from either
				// side sees it at once.
				_members.InstanceFields.SetValue ("guessOK.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='kex_algo']"
		[Register ("kex_algo")]
		public string KexAlgo {
			get {
				// Because the text is copied on read, changing the returned .NET string never
				// alters the Java field; only the setter does.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("kex_algo.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("kex_algo.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='lang_client_to_server']"
		[Register ("lang_client_to_server")]
		public string LangClientToServer {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("lang_client_to_server.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The field name in this key must match the Java declaration exactly, or the field
				// lookup in the member table fails at runtime.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("lang_client_to_server.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='lang_server_to_client']"
		[Register ("lang_server_to_client")]
		public string LangServerToClient {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("lang_server_to_client.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("lang_server_to_client.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='mac_algo_client_to_server']"
		[Register ("mac_algo_client_to_server")]
		public string MacAlgoClientToServer {
			get {
				// Another read-only copy of a Java string field, returned as a fresh .NET string
				// on every call.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("mac_algo_client_to_server.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("mac_algo_client_to_server.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='mac_algo_server_to_client']"
		[Register ("mac_algo_server_to_client")]
		public string MacAlgoServerToClient {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("mac_algo_server_to_client.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Passing the raw handle in a JniObjectReference stores the new string into
					// the Java field without taking ownership of the local reference, which the
					// finally block still frees.
					_members.InstanceFields.SetValue ("mac_algo_server_to_client.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiatedParameters']/field[@name='server_host_key_algo']"
		[Register ("server_host_key_algo")]
		public string ServerHostKeyAlgo {
			get {
				// This getter and its setter repeat the string pattern above, so any change to
				// that pattern has to be made in all ten string properties to keep them
				// consistent.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("server_host_key_algo.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("server_host_key_algo.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					// This is the last release point for a string written to the Java object.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
	}
}
