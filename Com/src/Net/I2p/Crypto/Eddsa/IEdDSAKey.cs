/*
 * Exposes a Java EdDSA key interface to C# with one read-only property. That property returns the
 * key's parameter spec through the Java getParams method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.I2p.Crypto.Eddsa {
	[global::Android.Runtime.Register ("net/i2p/crypto/eddsa/EdDSAKey", "", "Net.I2p.Crypto.Eddsa.IEdDSAKeyInvoker")]
	public interface IEdDSAKey : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		global::Net.I2p.Crypto.Eddsa.Spec.EdDSAParameterSpec Params {
			[global::Android.Runtime.Register ("getParams", "()Lnet/i2p/crypto/eddsa/spec/EdDSAParameterSpec;", "GetGetParamsHandler:Net.I2p.Crypto.Eddsa.IEdDSAKeyInvoker, SSH_Lib_Android")]
			get;
		}

	}
}
