/*
 * Managed wrapper over a com/trilead/ssh2/crypto/PEMStructure Java object. It exposes the byte[]
 * field data as Data and the int field pemType as PemType. Each access goes straight to the Java
 * field through the shared _members cache, so nothing is held on the managed side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Crypto
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMStructure']"
	[Register ("com/trilead/ssh2/crypto/PEMStructure", DoNotGenerateAcw=true)]
	public class PEMStructure : global::Java.Lang.Object {
		/// <summary>
		/// Per-class cache of JNI lookups. Both field keys resolve through it by exact name and JNI
		/// type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/crypto/PEMStructure", typeof (PEMStructure));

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

		protected PEMStructure (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMStructure']/constructor[@name='PEMStructure' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PEMStructure () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;


			global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMStructure']/field[@name='data']"
		[Register ("data")]
		public global::System.Collections.Generic.IList<byte> Data {
			// The getter wraps an owned local reference to the Java byte[]. Every read makes a new
			// wrapper.
			get { return global::Android.Runtime.JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("data.[B", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// The setter builds a new Java array from the list, stores it in the field, and
				// then deletes its local reference in finally.
				IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("data.[B", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.trilead.ssh2.crypto']/class[@name='PEMStructure']/field[@name='pemType']"
		[Register ("pemType")]
		public int PemType {
			// An int field is read and written by value with JNI type "I", so unlike Data, no
			// local reference is created or released.
			get { return _members.InstanceFields.GetInt32Value ("pemType.I", this); }
			set { _members.InstanceFields.SetValue ("pemType.I", this, value); }
		}

	}
}
