using System;
using Android.Runtime;
using Java.Interop;

namespace Net.I2p.Crypto.Eddsa.Spec {
	/// <summary>
	/// Mirrors the Java class net/i2p/crypto/eddsa/spec/EdDSAParameterSpec. The binding only names it as a
	/// type, so none of its members are bound.
	/// </summary>
	[global::Android.Runtime.Register ("net/i2p/crypto/eddsa/spec/EdDSAParameterSpec", DoNotGenerateAcw=true)]
	public class EdDSAParameterSpec : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/i2p/crypto/eddsa/spec/EdDSAParameterSpec", typeof (global::Net.I2p.Crypto.Eddsa.Spec.EdDSAParameterSpec));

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

		protected EdDSAParameterSpec (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
