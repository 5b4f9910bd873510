/*
 * Managed wrapper over a Java object of class com/trilead/ssh2/crypto/CryptoWishList, exposing its
 * eight String[] instance fields as IList<string> properties. Nothing is cached on the managed
 * side. Each get reads the Java field again through _members, and each set stores a newly built
 * Java array into the field. The parameterless constructor creates a new Java object, while the
 * protected handle constructor wraps one that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Crypto
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='CryptoWishList']"
	[Register ("com/trilead/ssh2/crypto/CryptoWishList", DoNotGenerateAcw=true)]
	public class CryptoWishList : global::Java.Lang.Object {
		/// <summary>
		/// Per-class cache of JNI field and method lookups for the Java class named here. Each
		/// property resolves its "fieldName.jniType" key through it, so a key that does not match
		/// the Java field exactly fails only at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/crypto/CryptoWishList", typeof (CryptoWishList));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the cached peer type. The new modifier
		/// hides the base class member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the Java.Lang.Object base this binding's own Java
		/// class and managed type, both taken from _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer tells the base class whether this wrapper takes
		/// over the given reference.
		/// </summary>
		protected CryptoWishList (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='CryptoWishList']/constructor[@name='CryptoWishList' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CryptoWishList () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means this wrapper is bound to a Java object, so
			// creating another one is skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;


			// SetHandle must sit between StartCreateInstance and FinishCreateInstance so the
			// wrapper owns the new local reference before the Java constructor "()V" completes.
			global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='CryptoWishList']/field[@name='c2s_comp_algos']"
		[Register ("c2s_comp_algos")]
		public global::System.Collections.Generic.IList<string> C2sCompAlgos {
			// The key "c2s_comp_algos.[Ljava/lang/String;" is the field name followed by its JNI
			// type, String[]. The returned local reference is handed to the wrapper, which then
			// owns it (TransferLocalRef).
			get { return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.InstanceFields.GetObjectValue ("c2s_comp_algos.[Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// The list is turned into a fresh local Java array and stored in the field. The
				// local reference is then deleted in finally. The field keeps the array reachable
				// on the Java side, so the deletion drops only this method's handle, even if
				// SetValue throws.
				IntPtr native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("c2s_comp_algos.[Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='CryptoWishList']/field[@name='c2s_enc_algos']"
		[Register ("c2s_enc_algos")]
		public global::System.Collections.Generic.IList<string> C2sEncAlgos {
			// Same read and replace pattern as C2sCompAlgos, keyed by the field c2s_enc_algos.
			get { return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.InstanceFields.GetObjectValue ("c2s_enc_algos.[Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("c2s_enc_algos.[Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='CryptoWishList']/field[@name='c2s_mac_algos']"
		[Register ("c2s_mac_algos")]
		public global::System.Collections.Generic.IList<string> C2sMacAlgos {
			// Same pattern, keyed by c2s_mac_algos. The field name in the key must stay exactly as
			// the Java class spells it.
			get { return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.InstanceFields.GetObjectValue ("c2s_mac_algos.[Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("c2s_mac_algos.[Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='CryptoWishList']/field[@name='kexAlgorithms']"
		[Register ("kexAlgorithms")]
		public global::System.Collections.Generic.IList<string> KexAlgorithms {
			// Same pattern, keyed by kexAlgorithms. Unlike the other fields, this Java field name
			// is camel case, and the key must match it as written.
			get { return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.InstanceFields.GetObjectValue ("kexAlgorithms.[Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("kexAlgorithms.[Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='CryptoWishList']/field[@name='s2c_comp_algos']"
		[Register ("s2c_comp_algos")]
		public global::System.Collections.Generic.IList<string> S2cCompAlgos {
			// Same pattern as the other String[] properties, keyed by s2c_comp_algos.
			get { return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.InstanceFields.GetObjectValue ("s2c_comp_algos.[Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("s2c_comp_algos.[Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='CryptoWishList']/field[@name='s2c_enc_algos']"
		[Register ("s2c_enc_algos")]
		public global::System.Collections.Generic.IList<string> S2cEncAlgos {
			// Same pattern, keyed by s2c_enc_algos.
			get { return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.InstanceFields.GetObjectValue ("s2c_enc_algos.[Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("s2c_enc_algos.[Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='CryptoWishList']/field[@name='s2c_mac_algos']"
		[Register ("s2c_mac_algos")]
		public global::System.Collections.Generic.IList<string> S2cMacAlgos {
			// Same pattern, keyed by s2c_mac_algos.
			get { return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.InstanceFields.GetObjectValue ("s2c_mac_algos.[Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("s2c_mac_algos.[Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='CryptoWishList']/field[@name='serverHostKeyAlgorithms']"
		[Register ("serverHostKeyAlgorithms")]
		public global::System.Collections.Generic.IList<string> ServerHostKeyAlgorithms {
			// Same pattern, keyed by serverHostKeyAlgorithms. Every getter returns a new wrapper,
			// so two reads give two separate list objects.
			get { return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.InstanceFields.GetObjectValue ("serverHostKeyAlgorithms.[Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("serverHostKeyAlgorithms.[Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

	}
}
