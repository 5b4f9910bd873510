/*
 * Managed binding for com/trilead/ssh2/crypto/PEMDecoder, made up of four int constants and four
 * static methods that call the Java class over JNI. ParsePEM turns a char[] into a PEMStructure.
 * That PEMStructure can then be passed to IsPEMEncrypted and to the Decode overload taking a
 * PEMStructure. The other Decode overload takes the char[] directly. Both Decode overloads return
 * a java.security.KeyPair wrapper whose local reference it owns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Crypto
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMDecoder']"
	[Register ("com/trilead/ssh2/crypto/PEMDecoder", DoNotGenerateAcw=true)]
	public class PEMDecoder : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMDecoder']/field[@name='PEM_DSA_PRIVATE_KEY']"
		[Register ("PEM_DSA_PRIVATE_KEY")]
		public const int PemDsaPrivateKey = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMDecoder']/field[@name='PEM_EC_PRIVATE_KEY']"
		[Register ("PEM_EC_PRIVATE_KEY")]
		public const int PemEcPrivateKey = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMDecoder']/field[@name='PEM_OPENSSH_PRIVATE_KEY']"
		[Register ("PEM_OPENSSH_PRIVATE_KEY")]
		public const int PemOpensshPrivateKey = (int) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMDecoder']/field[@name='PEM_RSA_PRIVATE_KEY']"
		[Register ("PEM_RSA_PRIVATE_KEY")]
		public const int PemRsaPrivateKey = (int) 1;

		/// <summary>
		/// Per-class cache of JNI lookups for the static methods below. The const fields above are
		/// compiled into callers and never go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/crypto/PEMDecoder", typeof (PEMDecoder));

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

		protected PEMDecoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMDecoder']/constructor[@name='PEMDecoder' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PEMDecoder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means this wrapper is bound to a Java object, so no new
			// one is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;


			// SetHandle between the Start and Finish calls makes this wrapper own the new Java
			// object before its "()V" constructor completes.
			global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMDecoder']/method[@name='decode' and count(parameter)=2 and parameter[1][@type='char[]'] and parameter[2][@type='java.lang.String']]"
		[Register ("decode", "([CLjava/lang/String;)Ljava/security/KeyPair;", "")]
		public static unsafe global::Java.Security.KeyPair Decode (char[] p0, string p1)
		{
			// The char[] and the string each become a new local Java reference. The string's
			// reference is deleted unconditionally in finally. The array's reference is copied
			// back into p0 and deleted only when p0 is non-null.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (native_p0);
				__a [1] = new JniArgumentValue (native_p1);
				// The signature "([CLjava/lang/String;)Ljava/security/KeyPair;" selects this
				// overload on the Java side. The PEMStructure overload differs only in its first
				// parameter type.
				global::Java.Interop.JniObjectReference __r = _members.StaticMethods.InvokeObjectMethod ("decode.([CLjava/lang/String;)Ljava/security/KeyPair;", __a);
				return global::Java.Lang.Object.GetObject<global::Java.Security.KeyPair> (__r.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMDecoder']/method[@name='decode' and count(parameter)=2 and parameter[1][@type='com.trilead.ssh2.crypto.PEMStructure'] and parameter[2][@type='java.lang.String']]"
		[Register ("decode", "(Lcom/trilead/ssh2/crypto/PEMStructure;Ljava/lang/String;)Ljava/security/KeyPair;", "")]
		public static unsafe global::Java.Security.KeyPair Decode (global::Com.Trilead.Ssh2.Crypto.PEMStructure p0, string p1)
		{
			// Only the string needs a new local reference here, and it is released in finally even
			// if the call throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				var __a = stackalloc JniArgumentValue [2];
				// The PEMStructure is passed by its existing handle, or by zero (JNI null) when p0
				// is null.
				__a [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__a [1] = new JniArgumentValue (native_p1);
				global::Java.Interop.JniObjectReference __r = _members.StaticMethods.InvokeObjectMethod ("decode.(Lcom/trilead/ssh2/crypto/PEMStructure;Ljava/lang/String;)Ljava/security/KeyPair;", __a);
				return global::Java.Lang.Object.GetObject<global::Java.Security.KeyPair> (__r.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMDecoder']/method[@name='isPEMEncrypted' and count(parameter)=1 and parameter[1][@type='com.trilead.ssh2.crypto.PEMStructure']]"
		[Register ("isPEMEncrypted", "(Lcom/trilead/ssh2/crypto/PEMStructure;)Z", "")]
		public static unsafe bool IsPEMEncrypted (global::Com.Trilead.Ssh2.Crypto.PEMStructure p0)
		{
			// Only an existing handle is passed and a primitive boolean comes back. No local
			// reference is created, so no try/finally is needed.
			var __a = stackalloc JniArgumentValue [1];
			__a [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			return _members.StaticMethods.InvokeBooleanMethod ("isPEMEncrypted.(Lcom/trilead/ssh2/crypto/PEMStructure;)Z", __a);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMDecoder']/method[@name='parsePEM' and count(parameter)=1 and parameter[1][@type='char[]']]"
		[Register ("parsePEM", "([C)Lcom/trilead/ssh2/crypto/PEMStructure;", "")]
		public static unsafe global::Com.Trilead.Ssh2.Crypto.PEMStructure ParsePEM (char[] p0)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (native_p0);
				global::Java.Interop.JniObjectReference __r = _members.StaticMethods.InvokeObjectMethod ("parsePEM.([C)Lcom/trilead/ssh2/crypto/PEMStructure;", __a);
				// The result is wrapped as a PEMStructure that owns the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Crypto.PEMStructure> (__r.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

	}
}
