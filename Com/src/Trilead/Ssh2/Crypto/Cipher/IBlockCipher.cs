/*
 * Binds a Java block cipher interface. It exposes the block length, an init method taking a flag
 * and a key-sized byte array, and a per-block transform.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Crypto.Cipher {
	[global::Android.Runtime.Register ("com/trilead/ssh2/crypto/cipher/BlockCipher", "", "Com.Trilead.Ssh2.Crypto.Cipher.IBlockCipherInvoker")]
	public interface IBlockCipher : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		int BlockSize {
			[global::Android.Runtime.Register ("getBlockSize", "()I", "GetGetBlockSizeHandler:Com.Trilead.Ssh2.Crypto.Cipher.IBlockCipherInvoker, SSH_Lib_Android")]
			get;
		}

		/// <summary>
		/// The (Z[B)V signature means a boolean and a byte array, with no result.
		/// </summary>
		[global::Android.Runtime.Register ("init", "(Z[B)V", "GetInit_ZarrayBHandler:Com.Trilead.Ssh2.Crypto.Cipher.IBlockCipherInvoker, SSH_Lib_Android")]
		void Init (bool p0, byte[] p1);

		/// <summary>
		/// The ([BI[BI)V signature means an input array and offset, then an output array and
		/// offset, and the method returns nothing.
		/// </summary>
		[global::Android.Runtime.Register ("transformBlock", "([BI[BI)V", "GetTransformBlock_arrayBIarrayBIHandler:Com.Trilead.Ssh2.Crypto.Cipher.IBlockCipherInvoker, SSH_Lib_Android")]
		void TransformBlock (byte[] p0, int p1, byte[] p2, int p3);
	}
}
