/*
 * Binds a Java interface for scalar operations on byte arrays, so C# can call them through JNI.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.I2p.Crypto.Eddsa.Math {
	[global::Android.Runtime.Register ("net/i2p/crypto/eddsa/math/ScalarOps", "", "Net.I2p.Crypto.Eddsa.Math.IScalarOpsInvoker")]
	public interface IScalarOps : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		/// <summary>
		/// The ([B[B[B)[B signature means three byte arrays in and one byte array out.
		/// </summary>
		[global::Android.Runtime.Register ("multiplyAndAdd", "([B[B[B)[B", "GetMultiplyAndAdd_arrayBarrayBarrayBHandler:Net.I2p.Crypto.Eddsa.Math.IScalarOpsInvoker, SSH_Lib_Android")]
		byte[] MultiplyAndAdd (byte[] p0, byte[] p1, byte[] p2);

		/// <summary>
		/// The ([B)[B signature means one byte array in and one byte array out.
		/// </summary>
		[global::Android.Runtime.Register ("reduce", "([B)[B", "GetReduce_arrayBHandler:Net.I2p.Crypto.Eddsa.Math.IScalarOpsInvoker, SSH_Lib_Android")]
		byte[] Reduce (byte[] p0);
	}
}
